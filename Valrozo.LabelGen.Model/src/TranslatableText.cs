namespace Valrozo.LabelGen.Model
{
    using System.Collections.Generic;
    using System.ComponentModel;

    /// <summary>
    /// One text in several languages, keyed by the language codes of <see cref="Language"/>.
    /// Every change of a text raises PropertyChanged, so parts holding the text can pass it on.
    /// </summary>
    public class TranslatableText : NotifyChangedBase
    {
        #region Fields

        private readonly Dictionary<string, string> textValues = new Dictionary<string, string>();

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the text in the language with the given code.
        /// </summary>
        public string this[string languageCode]
        {
            get { return this.GetText(languageCode); }
            set { this.SetText(value, languageCode); }
        }

        public string ArabicText { get { return this[Language.ArabicLanguageCode]; } set { this[Language.ArabicLanguageCode] = value; } }

        public string DanischText { get { return this[Language.DanischLanguageCode]; } set { this[Language.DanischLanguageCode] = value; } }

        public string DutchText { get { return this[Language.DutchLanguageCode]; } set { this[Language.DutchLanguageCode] = value; } }

        public string EnglishText { get { return this[Language.EnglishLanguageCode]; } set { this[Language.EnglishLanguageCode] = value; } }

        public string FinnishText { get { return this[Language.FinnishLanguageCode]; } set { this[Language.FinnishLanguageCode] = value; } }

        public string FrenchText { get { return this[Language.FrenchLanguageCode]; } set { this[Language.FrenchLanguageCode] = value; } }

        public string GermanText { get { return this[Language.GermanLanguageCode]; } set { this[Language.GermanLanguageCode] = value; } }

        public string GreekText { get { return this[Language.GreekLanguageCode]; } set { this[Language.GreekLanguageCode] = value; } }

        public string ItalianText { get { return this[Language.ItalianLanguageCode]; } set { this[Language.ItalianLanguageCode] = value; } }

        public string NorwegianText { get { return this[Language.NorwegianLanguageCode]; } set { this[Language.NorwegianLanguageCode] = value; } }

        public string PortugueseText { get { return this[Language.PortugueseLanguageCode]; } set { this[Language.PortugueseLanguageCode] = value; } }

        public string RussianText { get { return this[Language.RussianLanguageCode]; } set { this[Language.RussianLanguageCode] = value; } }

        public string SpanishText { get { return this[Language.SpanishLanguageCode]; } set { this[Language.SpanishLanguageCode] = value; } }

        public string SwedishText { get { return this[Language.SwedishLanguageCode]; } set { this[Language.SwedishLanguageCode] = value; } }

        public string TurkishText { get { return this[Language.TurkishLanguageCode]; } set { this[Language.TurkishLanguageCode] = value; } }

        #endregion

        #region Methods

        /// <summary>
        /// Copies every language text into a new instance that has no subscribers.
        /// </summary>
        public TranslatableText Clone()
        {
            var clone = new TranslatableText();
            foreach (var pair in this.textValues)
            {
                clone.textValues.Add(pair.Key, pair.Value);
            }

            return clone;
        }

        /// <summary>
        /// Gets the text in the given language, or an empty string when there is none.
        /// </summary>
        public string GetText(string languageCode)
        {
            string text;
            return languageCode != null && this.textValues.TryGetValue(languageCode, out text) ? text : string.Empty;
        }

        /// <summary>
        /// Sets the text in the given language; a null or empty text removes that language.
        /// </summary>
        public void SetText(string text, string languageCode)
        {
            if (this.GetText(languageCode) == (text ?? string.Empty))
            {
                return;
            }

            if (string.IsNullOrEmpty(text))
            {
                this.textValues.Remove(languageCode);
            }
            else
            {
                this.textValues[languageCode] = text;
            }

            this.FirePropertyChanged("Item[]");
        }

        /// <summary>
        /// Gets every language code with its text.
        /// </summary>
        public IEnumerable<KeyValuePair<string, string>> Translations()
        {
            return this.textValues;
        }

        #endregion
    }
}
