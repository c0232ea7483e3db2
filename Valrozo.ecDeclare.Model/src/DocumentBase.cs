using System;
using System.Globalization;

namespace Valrozo.ecDeclare.Model
{
    /// <summary>
    /// The base class for every document.
    /// This class supports basic (offline) validation of document ids.
    /// </summary>
    public abstract class DocumentBase : ModelBase
    {
        private TranslatableText titleNumber;
        private TranslatableText titleText;

        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentBase"/> class.
        /// </summary>
        /// <param name="titleNumber"> The title number. </param>
        /// <param name="titleText"> the title text.</param>
        /// <param name="publicationNumber"> the publication number.</param>
        public DocumentBase(
            TranslatableText titleNumber = null,
            TranslatableText titleText = null,
            TranslatableText publicationNumber = null)
        {
            // Every instance gets a new GUID, including those created by Clone, because CopyTo
            // does not copy Id.
            this.Id = Guid.NewGuid().ToString();
            // Null arguments become empty texts, so the title and publication properties are never
            // null after construction and the setters can subscribe without a null check.
            this.TitleNumber = titleNumber ?? new TranslatableText();
            this.TitleText = titleText ?? new TranslatableText();
            this.PublicationNumber = publicationNumber ?? new TranslatableText();
        }

        /// <summary>
        /// Gets or sets the alternative document ID such as a hyper-link, distibution number or internal file reference.
        /// This is not a mandatory field.
        /// </summary>
        public TranslatableText AlternativeNumber { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance is valid.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is valid; otherwise, <c>false</c>.
        /// </value>
        public bool IsValid
        {
            get
            {
                // True when at least one of title number, title text or publication number has a
                // non-empty original text. Translations alone and AlternativeNumber do not count.
                return this.TitleNumber.HasInvariantValue || this.TitleText.HasInvariantValue || this.PublicationNumber.HasInvariantValue;
            }
        }

        /// <summary>
        /// Gets or sets the publication number of the document.
        /// </summary>
        public TranslatableText PublicationNumber { get; private set; }

        /// <summary>
        /// Gets or sets the title number.
        /// </summary>
        /// <value>
        /// The title number.
        /// </value>
        public TranslatableText TitleNumber
        {
            get
            {
                return this.titleNumber;
            }

            private set
            {
                // Assigning the same instance again returns early, so the change handler is not
                // attached a second time.
                if (this.titleNumber == value)
                {
                    return;
                }

                this.titleNumber = value;
                // Edits to any language of the title number are surfaced as a change of
                // TitleNumberInCurrentUICulture.
                this.TitleNumber.TranslationChanged += this.OnTitleNumberChanged;
            }
        }

        /// <summary>
        /// Gets the title number in current UI culture.
        /// </summary>
        public string TitleNumberInCurrentUICulture
        {
            get
            {
                if (this.TitleNumber == null)
                {
                    return null;
                }

                // The lookup key is the culture name, for example "de-DE"; a neutral GUI language
                // such as "de" looks up its specific culture. Only entries stored under that exact
                // key match; anything else falls back to the original text.
                var currentUICultureName = CultureInfo.CreateSpecificCulture(CultureInfo.CurrentUICulture.Name).Name;

                return this.TitleNumber.GetTextWithFallback(currentUICultureName);
            }
        }

        /// <summary>
        /// Gets or sets the title description.
        /// </summary>
        public TranslatableText TitleText
        {
            get
            {
                return this.titleText;
            }

            private set
            {
                if (this.titleText == value)
                {
                    return;
                }

                this.titleText = value;
                this.titleText.TranslationChanged += this.OnTitleTextChanged;
            }
        }

        /// <summary>
        /// Gets the title description in current UI culture.
        /// </summary>
        public string TitleTextInCurrentUICulture
        {
            get
            {
                if (this.TitleText == null)
                {
                    return null;
                }

                var currentUICultureName = CultureInfo.CreateSpecificCulture(CultureInfo.CurrentUICulture.Name).Name;

                string result;
                result = this.TitleText.GetTextWithFallback(currentUICultureName);

                // append reference number at the end of title in brackets
                var alternativeNumber = this.AlternativeNumber != null ? this.AlternativeNumber.GetTextWithFallback(currentUICultureName) : null;
                // Null or empty alternative numbers add nothing. With title "Machinery" and
                // alternative "REF-7" the result is "Machinery [REF-7]".
                if (!string.IsNullOrEmpty(alternativeNumber))
                {
                    result = string.Format("{0} [{1}]", result, alternativeNumber);
                }

                return result;
            }
        }

        /// <summary>
        /// Copies data to another document instance.
        /// </summary>
        /// <param name="target"> The target document instance.</param>
        public void CopyTo(DocumentBase target)
        {
            if (target == null)
            {
                throw new ArgumentNullException("target", "target is null.");
            }

            // copy data
            target.AlternativeNumber = this.AlternativeNumber != null ? this.AlternativeNumber.Clone() : null;
            // Going through the private setters makes the target subscribe its own change handlers
            // to the cloned texts.
            target.TitleText = this.TitleText.Clone();
            target.PublicationNumber = this.PublicationNumber.Clone();
            target.TitleNumber = this.TitleNumber.Clone();
        }

        /// <summary>
        /// Get title number tlanslated into specified language. If translation is not found, falback to original title number text is returned.
        /// </summary>
        /// <param name="cultureName">
        /// The culture name.
        /// </param>
        /// <returns>
        /// Title number translated into specified language.
        /// </returns>
        public virtual string GetTitleNumber(string cultureName)
        {
            // A null or empty culture name returns the original text.
            return this.TitleNumber.GetTextWithFallback(cultureName);
        }

        /// <summary>
        /// To string.
        /// </summary>
        /// <returns>
        /// The <see cref="System.String"/>.
        /// </returns>
        public override string ToString()
        {
            // Returns an empty string, not null, when no title number text exists.
            return this.TitleNumberInCurrentUICulture;
        }

        private void OnTitleNumberChanged(object sender, TranslationChangedArgs e)
        {
            // Raised for the derived display property, not for TitleNumber, whose reference does
            // not change.
            NotifyPropertyChanged("TitleNumberInCurrentUICulture");
        }

        private void OnTitleTextChanged(object sender, TranslationChangedArgs e)
        {
            NotifyPropertyChanged("TitleTextInCurrentUICulture");
        }
    }
}
