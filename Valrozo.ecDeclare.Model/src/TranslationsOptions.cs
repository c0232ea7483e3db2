using System.Collections.ObjectModel;

namespace Valrozo.ecDeclare.Model
{
    public class TranslationsOptions
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TranslationsOptions"/> class.
        /// </summary>
        public TranslationsOptions()
        {
            // Starts as an empty collection, not null. ShowCountries defaults to false.
            this.Languages = new Collection<Language>();
        }

        /// <summary>
        /// Gets or sets languages collection.
        /// </summary>
        public Collection<Language> Languages { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether  to show country dropdown control.
        /// </summary>
        public bool ShowCountries { get; set; }
    }
}
