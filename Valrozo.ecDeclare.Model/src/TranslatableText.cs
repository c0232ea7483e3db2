using System;
using System.Collections.Generic;

namespace Valrozo.ecDeclare.Model
{
    /// <summary>
    /// Holds one text under the "original" key plus optional translations keyed by language code.
    /// Empty values are never stored.
    /// </summary>
    public class TranslatableText
    {
        public const string BulgarianBulgariaLanguageCode = "bg-BG";

        public const string CzeckCzechRepublicLanguageCode = "cs-CZ";

        public const string DanishDenmarkLanguageCode = "da-DK";

        public const string DutchBelgiumLanguageCode = "nl-BE";

        public const string DutchNetherlandsLanguageCode = "nl-NL";

        /// <summary>
        /// Several constants share a value, for example en-GB and el-GR. Text set through any of
        /// them lands in the same entry.
        /// </summary>
        public const string EnglishCyprusLanguageCode = "en-GB";

        public const string EnglishIrelandLanguageCode = "en-IE";

        public const string EnglishMaltaLanguageCode = "en-GB";

        public const string EnglishUnitedKingdomLanguageCode = "en-GB";

        public const string EstonianEstoniaLanguageCode = "et-EE";

        public const string FinnishFinlandLanguageCode = "fi-FI";

        public const string FrenchBelgiumLanguageCode = "fr-BE";

        public const string FrenchFranceLanguageCode = "fr-FR";

        public const string FrenchLuxembourgLanguageCode = "fr-LU";

        public const string FrenchSwitzerlandLanguageCode = "fr-CH";

        public const string GermanAustriaLanguageCode = "de-AT";

        public const string GermanBelgiumLanguageCode = "de-DE";

        public const string GermanGermanyLanguageCode = "de-DE";

        public const string GermanLiechtensteinLanguageCode = "de-LI";

        public const string GermanLuxembourgLanguageCode = "de-LU";

        public const string GermanSwitzerlandLanguageCode = "de-CH";

        public const string GreekCyprusLanguageCode = "el-GR";

        public const string GreekGreeceLanguageCode = "el-GR";

        public const string HungarianHungaryLanguageCode = "hu-HU";

        public const string IcelandicIcelandLanguageCode = "is-IS";

        public const string IrishIrelandLanguageCode = "en-IE";

        public const string ItalianItalyLanguageCode = "it-IT";

        public const string ItalianSwitzerlandLanguageCode = "it-CH";

        public const string LatvianLatviaLanguageCode = "lv-LV";

        public const string LithuanianLithuaniaLanguageCode = "lt-LT";

        public const string MaltaMalteseLanguageCode = "en-GB";

        public const string NorwegianNorwayLanguageCode = "nn-NO";

        /// <summary>
        /// Dictionary key for the untranslated text. Null or empty language arguments map to this
        /// key everywhere except HasTranslationFor.
        /// </summary>
        public const string OriginalLanguageCode = "original";

        public const string PolishPolandLanguageCode = "pl-PL";

        public const string PortuguesePortogalLanguageCode = "pt-PT";

        public const string RomanianRomaniaLanguageCode = "ro-RO";

        public const string SlovakSlovakiaLanguageCode = "sk-SK";

        public const string SlovenianSloveniaLanguageCode = "sl-SI";

        public const string SpanishSpainLanguageCode = "es-ES";

        public const string SwedishFinlandLanguageCode = "sv-FI";

        public const string SwedishSwedenLanguageCode = "sv-SE";

        public const string TurkishTurkeyLanguageCode = "tr-TR";

        public TranslatableText(string originalText)
        {
            this.SetText(originalText);
        }

        public TranslatableText()
        {
        }

        public event EventHandler<TranslationChangedArgs> TranslationChanged;

        /// <summary>
        /// Gets or sets the original (non-translated) text. Use 'Text' for translated text value.
        /// </summary>
        public string OriginalText
        {
            get
            {
                return this.GetText();
            }

            set
            {
                this.SetText(value);
            }
        }

        /// <summary>
        /// Gets or sets the text values.
        /// </summary>
        /// <value>
        /// The text values.
        /// </value>
        private Dictionary<string, string> TextValues { get; set; }

        public string this[string language]
        {
            get { return this.GetText(language); }
            set { this.SetText(value, language); }
        }

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns>
        /// Copy of this instance.
        /// </returns>
        public TranslatableText Clone()
        {
            var clone = new TranslatableText();
            if (this.TextValues != null)
            {
                foreach (var pair in this.TextValues)
                {
                    // The original entry is copied too. Events raised on the clone reach no one,
                    // because nothing has subscribed yet.
                    clone.SetText(pair.Value, pair.Key);
                }
            }

            return clone;
        }

        /// <summary>
        /// Gets text in original language.
        /// </summary>
        public string GetText()
        {
            return this.GetText(TranslatableText.OriginalLanguageCode);
        }

        /// <summary>
        /// Gets text in specified language. If text is not found for this language then empty string is returned.
        /// </summary>
        /// <param name="language">Language code. If empty, as original language is used.
        /// </param>
        /// <returns>Text value for specified language.</returns>
        public string GetText(string language)
        {
            if (string.IsNullOrEmpty(language))
            {
                language = TranslatableText.OriginalLanguageCode;
            }

            // ensure dictionary exists
            this.EnsureTextValuesDictionaryExists();

            // Keys compare case-sensitively, so "de-de" does not find "de-DE".
            if (this.TextValues.ContainsKey(language))
            {
                return this.TextValues[language] ?? string.Empty;
            }

            return string.Empty;
        }

        /// <summary>
        /// Gets text in specified language. If text is not found for this language then falback to original text is returned (if it exists).
        /// </summary>
        /// <param name="language">Language code. If empty, as original language is used.
        /// </param>
        /// <returns>Text value for specified language.</returns>
        public string GetTextWithFallback(string language)
        {
            if (string.IsNullOrEmpty(language))
            {
                language = TranslatableText.OriginalLanguageCode;
            }

            // ensure dictionary exists
            this.EnsureTextValuesDictionaryExists();

            // A missing translation falls back to the original text. A missing original gives an
            // empty string, never null.
            if (this.TextValues.ContainsKey(language))
            {
                return this.TextValues[language] ?? string.Empty;
            }
            else
            {
                // fallback to original version
                if (language != TranslatableText.OriginalLanguageCode)
                {
                    return this.GetText();
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Gets a value indicating whether this instance has original (not translated) text.
        /// </summary>
        public bool HasInvariantValue
        {
            get
            {
                var originalKey = TranslatableText.OriginalLanguageCode;
                // Does not create the dictionary, so checking an empty text allocates nothing.
                return this.TextValues != null && this.TextValues.ContainsKey(originalKey) && !string.IsNullOrEmpty(this.TextValues[originalKey]);
            }
        }

        /// <summary>
        /// Indicates whether text contains translation for specified language.
        /// </summary>
        /// <param name="language">The language.</param>
        /// <returns>True if specified translation exists or false otherwish.</returns>
        public bool HasTranslationFor(string language)
        {
            // Unlike GetText, an empty language here throws instead of meaning the original.
            if (string.IsNullOrEmpty(language))
            {
                throw new System.ArgumentException("language is null or empty.", "language");
            }

            return this.TextValues != null && this.TextValues.ContainsKey(language) && !string.IsNullOrEmpty(this.TextValues[language]);
        }

        public virtual void OnTranslationChanged(object sender, TranslationChangedArgs e)
        {
            var handler = this.TranslationChanged;
            if (handler != null)
            {
                // The sender is passed through unchanged, so subscribers see the TranslatableText
                // that raised the change.
                handler(sender, e);
            }
        }

        /// <summary>
        ///  Sets text value for specified language.
        /// </summary>
        /// <param name="text">Text value.If null or empty then language text is removed for dictionary.</param>
        /// <param name="language">The language. Language. If null or empty, language is set to Originall language.</param>
        public void SetText(string text, string language)
        {
            if (string.IsNullOrEmpty(language))
            {
                language = TranslatableText.OriginalLanguageCode;
            }

            // ensure dictionary exists
            this.EnsureTextValuesDictionaryExists();

            if (this.TextValues.ContainsKey(language))
            {
                // Null or empty text removes the entry, which keeps "has value" and "contains key"
                // equivalent.
                if (!string.IsNullOrEmpty(text))
                {
                    this.TextValues[language] = text;
                }
                else
                {
                    // remove translation if empty is set
                    this.TextValues.Remove(language);
                }
            }
            else
            {
                // add new
                if (!string.IsNullOrEmpty(text))
                {
                    this.TextValues.Add(language, text);
                }
            }

            // notify about changes
            this.OnTranslationChanged(this, new TranslationChangedArgs(language));
        }

        /// <summary>
        /// Sets the text value for the original'language.
        /// </summary>
        /// <param name="text">
        /// Text value.
        /// </param>
        public void SetText(string text)
        {
            this.SetText(text, TranslatableText.OriginalLanguageCode);
        }

        public IEnumerable<KeyValuePair<string, string>> Translations()
        {
            this.EnsureTextValuesDictionaryExists();

            foreach (var item in this.TextValues)
            {
                if (item.Key == TranslatableText.OriginalLanguageCode)
                {
                    continue;
                }

                // Translations identical to the original text are skipped, so only real
                // differences are listed.
                if (item.Value == this.OriginalText)
                {
                    continue;
                }

                yield return item;
            }
        }

        /// <summary>
        /// Ensures the text values dictionary exists.
        /// </summary>
        private void EnsureTextValuesDictionaryExists()
        {
            if (this.TextValues == null)
            {
                // Created lazily with capacity 1, since most texts hold only the original entry.
                this.TextValues = new Dictionary<string, string>(1);
            }
        }
    }
}
