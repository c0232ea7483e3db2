using System;

namespace Valrozo.ecDeclare.Model
{
    public class TranslationChangedArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TranslationChangedArgs"/> class.
        /// </summary>
        /// <param name="languageCode">
        /// The language code.
        /// </param>
        public TranslationChangedArgs(string languageCode)
        {
            // This is the resolved key, so it is "original" when the setter got a null or empty
            // language.
            this.LanguageCode = languageCode;
        }

        /// <summary>
        /// Gets or sets the language code.
        /// </summary>
        public string LanguageCode { get; private set; }
    }
}
