using System;
using Valrozo.ecDeclare.Model;

namespace Valrozo.ecDeclare.Core.Wpf
{
    /// <summary>
    /// This is the view model of a data grid row
    /// inside a translation window or tab
    /// </summary>
    public class TranslationGridRowModel:ModelBase
    {
        /// <summary>
        /// Document containing the translatable text elements
        /// </summary>
        private readonly DocumentBase document;
        
        /// <summary>
        /// This is the target language of this row
        /// </summary>
        private readonly Language language;

        /// <summary>
        /// Initializes a new instance of the <see cref="TranslationGridRowModel"/> class.
        /// </summary>
        /// <param name="document">A document.</param>
        /// <param name="language">The target language.</param>
        public TranslationGridRowModel(DocumentBase document, Language language)
        {
            // Both arguments are required because every column reads the document's texts in this
            // row's language.
            if (document == null)
            {
                throw new ArgumentNullException("document", "document is null.");
            }

            if (language == null)
            {
                throw new ArgumentNullException("language", "language is null.");
            }

            this.language = language;
            this.document = document;
        }

        /// <summary>
        /// Gets the name of target language.
        /// </summary>
        public string LanguageName
        {
            get
            {
                return this.language.Name;
            }
        }

        #region Gridspalten

        /// <summary>
        /// Gets or sets the publication number of the document.
        /// </summary>
        public string PublicationNumber
        {
            get
            {
                // Reading uses the fallback lookup, so a missing translation shows another
                // language's text, while writing always stores under this row's language.
                return this.document.PublicationNumber.GetTextWithFallback(GetLanguageCode());
            }

            set
            {
                this.document.PublicationNumber.SetText(value, GetLanguageCode());
            }
        }

        /// <summary>
        /// Gets or sets the title of the document.
        /// </summary>
        public string Title
        {
            get
            {
                return this.document.TitleText.GetTextWithFallback(GetLanguageCode());
            }

            set
            {
                this.document.TitleText.SetText(value, GetLanguageCode());
            }
        }

        /// <summary>
        /// Gets or sets the number of the title
        /// </summary>
        public string Number
        {
            get
            {
                return this.document.TitleNumber.GetTextWithFallback(GetLanguageCode());
            }

            set
            {
                this.document.TitleNumber.SetText(value, GetLanguageCode());
            }
        }

        #endregion


        /// <summary>
        /// update the view columns caused by language changes
        /// </summary>
        public void NotifyValuePropertyChanged()
        {
            // Called when the language data changes, since the column values depend on it but no
            // property setter fires.
            this.NotifyPropertyChanged("Title");
            this.NotifyPropertyChanged("PublicationNumber");
            this.NotifyPropertyChanged("Number");
        }
        #region privat methods


        /// <summary>
        /// Hilfsmethode, um den Kulturnamen der Sprache zu bestimmen
        /// </summary>
        /// <returns>Kulturname, z. B. de-DE</returns>
        private string GetLanguageCode()
        {
            // Texts are keyed by the culture name, as the other translated texts are, so de-DE
            // and de-AT each keep their own text.
            return this.language.CultureInfo.Name;
        }

        #endregion



    }
}
