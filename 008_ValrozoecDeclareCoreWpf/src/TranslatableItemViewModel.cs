namespace Valrozo.ecDeclare.Core.Wpf {
    using Valrozo.ecDeclare.Model;

    /// <summary>
    /// One row of the translation grid. Each language property reads and writes a single text of
    /// the wrapped TranslatableText under a culture key. Item must be set before any language
    /// property is used.
    /// </summary>
    public class TranslatableItemViewModel {
        public TranslatableItemViewModel(string section, string titel, TranslatableText item) {
            this.Section = section;
            this.Title = titel;
            this.Item = item;
        }

        /// <summary>
        /// Getters use GetTextWithFallback, so a language with no text of its own can still show a
        /// value instead of an empty cell.
        /// </summary>
        public string BulgarianBulgaria {
            get {
                return this.Item.GetTextWithFallback("bg-BG");
            }
            set {
                this.Item.SetText(value, "bg-BG");
            }
        }

        public string CzeckCzechRepublic {
            get {
                return this.Item.GetTextWithFallback("cs-CZ");
            }
            set {
                this.Item.SetText(value, "cs-CZ");
            }
        }

        public string DanishDenmark {
            get {
                return this.Item.GetTextWithFallback("da-DK");
            }
            set {
                this.Item.SetText(value, "da-DK");
            }
        }

        public string DutchBelgium {
            get {
                return this.Item.GetTextWithFallback("nl-BE");
            }
            set {
                this.Item.SetText(value, "nl-BE");
            }
        }

        public string DutchNetherlands {
            get {
                return this.Item.GetTextWithFallback("nl-NL");
            }
            set {
                this.Item.SetText(value, "nl-NL");
            }
        }

        /// <summary>
        /// EnglishCyprus, EnglishMalta, MaltaMaltese and EnglishUnitedKingdom all use the en-GB
        /// key. An edit in any of these columns therefore shows up in all four.
        /// </summary>
        public string EnglishCyprus {
            get {
                return this.Item.GetTextWithFallback("en-GB");
            }
            set {
                this.Item.SetText(value, "en-GB");
            }
        }

        public string EnglishIreland {
            get {
                return this.Item.GetTextWithFallback("en-IE");
            }
            set {
                this.Item.SetText(value, "en-IE");
            }
        }

        public string EnglishMalta {
            get {
                return this.Item.GetTextWithFallback("en-GB");
            }
            set {
                this.Item.SetText(value, "en-GB");
            }
        }

        public string EnglishUnitedKingdom {
            get {
                return this.Item.GetTextWithFallback("en-GB");
            }
            set {
                this.Item.SetText(value, "en-GB");
            }
        }

        public string EstonianEstonia {
            get {
                return this.Item.GetTextWithFallback("et-EE");
            }
            set {
                this.Item.SetText(value, "et-EE");
            }
        }

        public string FinnishFinland {
            get {
                return this.Item.GetTextWithFallback("fi-FI");
            }
            set {
                this.Item.SetText(value, "fi-FI");
            }
        }

        public string FrenchBelgium {
            get {
                return this.Item.GetTextWithFallback("fr-BE");
            }
            set {
                this.Item.SetText(value, "fr-BE");
            }
        }

        public string FrenchFrance {
            get {
                return this.Item.GetTextWithFallback("fr-FR");
            }
            set {
                this.Item.SetText(value, "fr-FR");
            }
        }

        public string FrenchLuxembourg {
            get {
                return this.Item.GetTextWithFallback("fr-LU");
            }
            set {
                this.Item.SetText(value, "fr-LU");
            }
        }

        public string FrenchSwitzerland {
            get {
                return this.Item.GetTextWithFallback("fr-CH");
            }
            set {
                this.Item.SetText(value, "fr-CH");
            }
        }

        public string GermanAustria {
            get {
                return this.Item.GetTextWithFallback("de-AT");
            }
            set {
                this.Item.SetText(value, "de-AT");
            }
        }

        /// <summary>
        /// GermanBelgium shares the de-DE key with GermanGermany, so both columns always show the
        /// same text.
        /// </summary>
        public string GermanBelgium {
            get {
                return this.Item.GetTextWithFallback("de-DE");
            }
            set {
                this.Item.SetText(value, "de-DE");
            }
        }

        public string GermanGermany {
            get {
                return this.Item.GetTextWithFallback("de-DE");
            }
            set {
                this.Item.SetText(value, "de-DE");
            }
        }

        public string GermanLiechtenstein {
            get {
                return this.Item.GetTextWithFallback("de-LI");
            }
            set {
                this.Item.SetText(value, "de-LI");
            }
        }

        public string GermanLuxembourg {
            get {
                return this.Item.GetTextWithFallback("de-LU");
            }
            set {
                this.Item.SetText(value, "de-LU");
            }
        }

        public string GermanSwitzerland {
            get {
                return this.Item.GetTextWithFallback("de-CH");
            }
            set {
                this.Item.SetText(value, "de-CH");
            }
        }

        /// <summary>
        /// GreekCyprus and GreekGreece both use el-GR and stay identical.
        /// </summary>
        public string GreekCyprus {
            get {
                return this.Item.GetTextWithFallback("el-GR");
            }
            set {
                this.Item.SetText(value, "el-GR");
            }
        }

        public string GreekGreece {
            get {
                return this.Item.GetTextWithFallback("el-GR");
            }
            set {
                this.Item.SetText(value, "el-GR");
            }
        }

        public string HungarianHungary {
            get {
                return this.Item.GetTextWithFallback("hu-HU");
            }
            set {
                this.Item.SetText(value, "hu-HU");
            }
        }

        public string IcelandicIceland {
            get {
                return this.Item.GetTextWithFallback("is-IS");
            }
            set {
                this.Item.SetText(value, "is-IS");
            }
        }

        /// <summary>
        /// IrishIreland uses the en-IE key, the same as EnglishIreland, so the two columns share
        /// one text.
        /// </summary>
        public string IrishIreland {
            get {
                return this.Item.GetTextWithFallback("en-IE");
            }
            set {
                this.Item.SetText(value, "en-IE");
            }
        }

        public bool IsMultiline {
            get;
            set;
        }

        public string ItalianItaly {
            get {
                return this.Item.GetTextWithFallback("it-IT");
            }
            set {
                this.Item.SetText(value, "it-IT");
            }
        }

        public string ItalianSwitzerland {
            get {
                return this.Item.GetTextWithFallback("it-CH");
            }
            set {
                this.Item.SetText(value, "it-CH");
            }
        }

        public TranslatableText Item {
            get;
            set;
        }

        public string LatvianLatvia {
            get {
                return this.Item.GetTextWithFallback("lv-LV");
            }
            set {
                this.Item.SetText(value, "lv-LV");
            }
        }

        public string LithuanianLithuania {
            get {
                return this.Item.GetTextWithFallback("lt-LT");
            }
            set {
                this.Item.SetText(value, "lt-LT");
            }
        }

        public string MaltaMaltese {
            get {
                return this.Item.GetTextWithFallback("en-GB");
            }
            set {
                this.Item.SetText(value, "en-GB");
            }
        }

        /// <summary>
        /// Norwegian is stored under nn-NO.
        /// </summary>
        public string NorwegianNorway {
            get {
                return this.Item.GetTextWithFallback("nn-NO");
            }
            set {
                this.Item.SetText(value, "nn-NO");
            }
        }

        /// <summary>
        /// The "original" key holds the text as entered, not tied to a culture; it is also the
        /// default CurrentLanguage of the stakeholders view.
        /// </summary>
        public string Original {
            get {
                return this.Item.GetTextWithFallback("original");
            }
            set {
                this.Item.SetText(value, "original");
            }
        }

        public string PolishPoland {
            get {
                return this.Item.GetTextWithFallback("pl-PL");
            }
            set {
                this.Item.SetText(value, "pl-PL");
            }
        }

        public string PortuguesePortogal {
            get {
                return this.Item.GetTextWithFallback("pt-PT");
            }
            set {
                this.Item.SetText(value, "pt-PT");
            }
        }

        public string RomanianRomania {
            get {
                return this.Item.GetTextWithFallback("ro-RO");
            }
            set {
                this.Item.SetText(value, "ro-RO");
            }
        }

        public string Section {
            get;
            set;
        }

        public string SlovakSlovakia {
            get {
                return this.Item.GetTextWithFallback("sk-SK");
            }
            set {
                this.Item.SetText(value, "sk-SK");
            }
        }

        public string SlovenianSlovenia {
            get {
                return this.Item.GetTextWithFallback("sl-SI");
            }
            set {
                this.Item.SetText(value, "sl-SI");
            }
        }

        public string SpanishSpain {
            get {
                return this.Item.GetTextWithFallback("es-ES");
            }
            set {
                this.Item.SetText(value, "es-ES");
            }
        }

        public string SwedishFinland {
            get {
                return this.Item.GetTextWithFallback("sv-FI");
            }
            set {
                this.Item.SetText(value, "sv-FI");
            }
        }

        public string SwedishSweden {
            get {
                return this.Item.GetTextWithFallback("sv-SE");
            }
            set {
                this.Item.SetText(value, "sv-SE");
            }
        }

        public string Title {
            get;
            set;
        }

        public string TurkishTurkey {
            get {
                return this.Item.GetTextWithFallback("tr-TR");
            }
            set {
                this.Item.SetText(value, "tr-TR");
            }
        }
    }
}
