/*
 * Presents one TranslatableText as a flat row of string properties, one per culture code constant,
 * along with the row labels Section and Title and an IsMultiline flag. Each language getter passes
 * its constant to GetTextWithFallback, and each setter passes the new value and the same constant
 * to SetText. The row therefore holds no text of its own, and every edit goes straight into the
 * wrapped model object. Nothing here raises change notification, so another column only shows a
 * change when it next reads its property.
 */
namespace Valrozo.ecDeclare.Core.Wpf {
    using Valrozo.ecDeclare.Model;

    /// <summary>
    /// One row of the translation grid. Each language property reads and writes a single text of
    /// the wrapped TranslatableText under a culture key. Item must be set before any language
    /// property is used.
    /// </summary>
    public class TranslatableItemViewModel {
        /// <summary>
        /// No argument is checked. A null item is stored as it is and only fails, with a
        /// NullReferenceException, at the first language property read or write, because every
        /// accessor dereferences Item.
        /// </summary>
        public TranslatableItemViewModel(string section, string titel, TranslatableText item) {
            // Section and Title are plain labels for the row. They never reach the
            // TranslatableText and have no effect on which text a column reads.
            this.Section = section;
            this.Title = titel;
            // Item is assigned last. Because it has a public setter, it can be replaced later, and
            // every language property then reads and writes the new object at once, with no
            // notification.
            this.Item = item;
        }

        /// <summary>
        /// Getters use GetTextWithFallback, so a language with no text of its own can still show a
        /// value instead of an empty cell.
        /// </summary>
        public string BulgarianBulgaria {
            // The getter takes only the culture constant. GetTextWithFallback decides what comes
            // back when that constant has no text of its own.
            get {
                return this.Item.GetTextWithFallback(TranslatableText.BulgarianBulgariaLanguageCode);
            }
            // SetText takes the value first and the constant second. Both are strings, so swapping
            // them in a new property would still compile but would store the constant as text
            // under the value as key.
            set {
                this.Item.SetText(value, TranslatableText.BulgarianBulgariaLanguageCode);
            }
        }

        /// <summary>
        /// Each language property must use the same constant in its getter and its setter.
        /// Otherwise the column writes under one key and reads back from another, and an edit seems
        /// to vanish.
        /// </summary>
        public string CzeckCzechRepublic {
            get {
                return this.Item.GetTextWithFallback(TranslatableText.CzeckCzechRepublicLanguageCode);
            }
            set {
                this.Item.SetText(value, TranslatableText.CzeckCzechRepublicLanguageCode);
            }
        }

        public string DanishDenmark {
            get {
                return this.Item.GetTextWithFallback(TranslatableText.DanishDenmarkLanguageCode);
            }
            // A null or empty value is handed to SetText unchanged; what either does to the stored
            // entry is decided there, not in this class.
            set {
                this.Item.SetText(value, TranslatableText.DanishDenmarkLanguageCode);
            }
        }

        public string DutchBelgium {
            get {
                return this.Item.GetTextWithFallback(TranslatableText.DutchBelgiumLanguageCode);
            }
            set {
                this.Item.SetText(value, TranslatableText.DutchBelgiumLanguageCode);
            }
        }

        public string DutchNetherlands {
            get {
                return this.Item.GetTextWithFallback(TranslatableText.DutchNetherlandsLanguageCode);
            }
            set {
                this.Item.SetText(value, TranslatableText.DutchNetherlandsLanguageCode);
            }
        }

        /// <summary>
        /// EnglishCyprus, EnglishMalta, MaltaMaltese and EnglishUnitedKingdom all use the en-GB
        /// key. An edit in any of these columns therefore shows up in all four.
        /// </summary>
        public string EnglishCyprus {
            get {
                return this.Item.GetTextWithFallback(TranslatableText.EnglishCyprusLanguageCode);
            }
            set {
                this.Item.SetText(value, TranslatableText.EnglishCyprusLanguageCode);
            }
        }

        public string EnglishIreland {
            get {
                return this.Item.GetTextWithFallback(TranslatableText.EnglishIrelandLanguageCode);
            }
            set {
                this.Item.SetText(value, TranslatableText.EnglishIrelandLanguageCode);
            }
        }

        public string EnglishMalta {
            get {
                return this.Item.GetTextWithFallback(TranslatableText.EnglishMaltaLanguageCode);
            }
            set {
                this.Item.SetText(value, TranslatableText.EnglishMaltaLanguageCode);
            }
        }

        public string EnglishUnitedKingdom {
            get {
                return this.Item.GetTextWithFallback(TranslatableText.EnglishUnitedKingdomLanguageCode);
            }
            set {
                this.Item.SetText(value, TranslatableText.EnglishUnitedKingdomLanguageCode);
            }
        }

        public string EstonianEstonia {
            get {
                return this.Item.GetTextWithFallback(TranslatableText.EstonianEstoniaLanguageCode);
            }
            set {
                this.Item.SetText(value, TranslatableText.EstonianEstoniaLanguageCode);
            }
        }

        public string FinnishFinland {
            get {
                return this.Item.GetTextWithFallback(TranslatableText.FinnishFinlandLanguageCode);
            }
            set {
                this.Item.SetText(value, TranslatableText.FinnishFinlandLanguageCode);
            }
        }

        public string FrenchBelgium {
            get {
                return this.Item.GetTextWithFallback(TranslatableText.FrenchBelgiumLanguageCode);
            }
            set {
                this.Item.SetText(value, TranslatableText.FrenchBelgiumLanguageCode);
            }
        }

        public string FrenchFrance {
            get {
                return this.Item.GetTextWithFallback(TranslatableText.FrenchFranceLanguageCode);
            }
            set {
                this.Item.SetText(value, TranslatableText.FrenchFranceLanguageCode);
            }
        }

        public string FrenchLuxembourg {
            get {
                return this.Item.GetTextWithFallback(TranslatableText.FrenchLuxembourgLanguageCode);
            }
            set {
                this.Item.SetText(value, TranslatableText.FrenchLuxembourgLanguageCode);
            }
        }

        public string FrenchSwitzerland {
            get {
                return this.Item.GetTextWithFallback(TranslatableText.FrenchSwitzerlandLanguageCode);
            }
            set {
                this.Item.SetText(value, TranslatableText.FrenchSwitzerlandLanguageCode);
            }
        }

        /// <summary>
        /// Columns are independent only as far as their constants differ. Two properties whose
        /// constants hold the same string read and write one shared text.
        /// </summary>
        public string GermanAustria {
            get {
                return this.Item.GetTextWithFallback(TranslatableText.GermanAustriaLanguageCode);
            }
            set {
                this.Item.SetText(value, TranslatableText.GermanAustriaLanguageCode);
            }
        }

        /// <summary>
        /// GermanBelgium shares the de-DE key with GermanGermany, so both columns always show the
        /// same text.
        /// </summary>
        public string GermanBelgium {
            get {
                return this.Item.GetTextWithFallback(TranslatableText.GermanBelgiumLanguageCode);
            }
            set {
                this.Item.SetText(value, TranslatableText.GermanBelgiumLanguageCode);
            }
        }

        public string GermanGermany {
            get {
                return this.Item.GetTextWithFallback(TranslatableText.GermanGermanyLanguageCode);
            }
            set {
                this.Item.SetText(value, TranslatableText.GermanGermanyLanguageCode);
            }
        }

        public string GermanLiechtenstein {
            get {
                return this.Item.GetTextWithFallback(TranslatableText.GermanLiechtensteinLanguageCode);
            }
            set {
                this.Item.SetText(value, TranslatableText.GermanLiechtensteinLanguageCode);
            }
        }

        public string GermanLuxembourg {
            get {
                return this.Item.GetTextWithFallback(TranslatableText.GermanLuxembourgLanguageCode);
            }
            set {
                this.Item.SetText(value, TranslatableText.GermanLuxembourgLanguageCode);
            }
        }

        public string GermanSwitzerland {
            get {
                return this.Item.GetTextWithFallback(TranslatableText.GermanSwitzerlandLanguageCode);
            }
            set {
                this.Item.SetText(value, TranslatableText.GermanSwitzerlandLanguageCode);
            }
        }

        /// <summary>
        /// GreekCyprus and GreekGreece both use el-GR and stay identical.
        /// </summary>
        public string GreekCyprus {
            get {
                return this.Item.GetTextWithFallback(TranslatableText.GreekCyprusLanguageCode);
            }
            set {
                this.Item.SetText(value, TranslatableText.GreekCyprusLanguageCode);
            }
        }

        public string GreekGreece {
            get {
                return this.Item.GetTextWithFallback(TranslatableText.GreekGreeceLanguageCode);
            }
            set {
                this.Item.SetText(value, TranslatableText.GreekGreeceLanguageCode);
            }
        }

        public string HungarianHungary {
            get {
                return this.Item.GetTextWithFallback(TranslatableText.HungarianHungaryLanguageCode);
            }
            set {
                this.Item.SetText(value, TranslatableText.HungarianHungaryLanguageCode);
            }
        }

        public string IcelandicIceland {
            get {
                return this.Item.GetTextWithFallback(TranslatableText.IcelandicIcelandLanguageCode);
            }
            set {
                this.Item.SetText(value, TranslatableText.IcelandicIcelandLanguageCode);
            }
        }

        /// <summary>
        /// IrishIreland uses the en-IE key, the same as EnglishIreland, so the two columns share
        /// one text.
        /// </summary>
        public string IrishIreland {
            get {
                return this.Item.GetTextWithFallback(TranslatableText.IrishIrelandLanguageCode);
            }
            set {
                this.Item.SetText(value, TranslatableText.IrishIrelandLanguageCode);
            }
        }

        /// <summary>
        /// A plain flag with no logic behind it. No language accessor consults it, so setting it
        /// changes nothing about how text is stored or looked up.
        /// </summary>
        public bool IsMultiline {
            get;
            set;
        }

        public string ItalianItaly {
            get {
                return this.Item.GetTextWithFallback(TranslatableText.ItalianItalyLanguageCode);
            }
            set {
                this.Item.SetText(value, TranslatableText.ItalianItalyLanguageCode);
            }
        }

        public string ItalianSwitzerland {
            get {
                return this.Item.GetTextWithFallback(TranslatableText.ItalianSwitzerlandLanguageCode);
            }
            set {
                this.Item.SetText(value, TranslatableText.ItalianSwitzerlandLanguageCode);
            }
        }

        /// <summary>
        /// The only place any language column keeps its data. Setting it to null makes every
        /// language getter and setter throw until another object is assigned.
        /// </summary>
        public TranslatableText Item {
            get;
            set;
        }

        public string LatvianLatvia {
            get {
                return this.Item.GetTextWithFallback(TranslatableText.LatvianLatviaLanguageCode);
            }
            set {
                this.Item.SetText(value, TranslatableText.LatvianLatviaLanguageCode);
            }
        }

        public string LithuanianLithuania {
            get {
                return this.Item.GetTextWithFallback(TranslatableText.LithuanianLithuaniaLanguageCode);
            }
            set {
                this.Item.SetText(value, TranslatableText.LithuanianLithuaniaLanguageCode);
            }
        }

        public string MaltaMaltese {
            get {
                return this.Item.GetTextWithFallback(TranslatableText.MaltaMalteseLanguageCode);
            }
            set {
                this.Item.SetText(value, TranslatableText.MaltaMalteseLanguageCode);
            }
        }

        /// <summary>
        /// Norwegian is stored under nn-NO.
        /// </summary>
        public string NorwegianNorway {
            get {
                return this.Item.GetTextWithFallback(TranslatableText.NorwegianNorwayLanguageCode);
            }
            set {
                this.Item.SetText(value, TranslatableText.NorwegianNorwayLanguageCode);
            }
        }

        /// <summary>
        /// The "original" key holds the text as entered, not tied to a culture; it is also the
        /// default CurrentLanguage of the stakeholders view.
        /// </summary>
        public string Original {
            // This getter also goes through GetTextWithFallback, so the Original column follows
            // the same lookup path as any culture column.
            get {
                return this.Item.GetTextWithFallback(TranslatableText.OriginalLanguageCode);
            }
            set {
                this.Item.SetText(value, TranslatableText.OriginalLanguageCode);
            }
        }

        public string PolishPoland {
            get {
                return this.Item.GetTextWithFallback(TranslatableText.PolishPolandLanguageCode);
            }
            set {
                this.Item.SetText(value, TranslatableText.PolishPolandLanguageCode);
            }
        }

        public string PortuguesePortogal {
            get {
                return this.Item.GetTextWithFallback(TranslatableText.PortuguesePortogalLanguageCode);
            }
            set {
                this.Item.SetText(value, TranslatableText.PortuguesePortogalLanguageCode);
            }
        }

        public string RomanianRomania {
            get {
                return this.Item.GetTextWithFallback(TranslatableText.RomanianRomaniaLanguageCode);
            }
            set {
                this.Item.SetText(value, TranslatableText.RomanianRomaniaLanguageCode);
            }
        }

        /// <summary>
        /// A plain auto property that the constructor sets. Changing it later moves no text and
        /// raises no event.
        /// </summary>
        public string Section {
            get;
            set;
        }

        public string SlovakSlovakia {
            get {
                return this.Item.GetTextWithFallback(TranslatableText.SlovakSlovakiaLanguageCode);
            }
            set {
                this.Item.SetText(value, TranslatableText.SlovakSlovakiaLanguageCode);
            }
        }

        public string SlovenianSlovenia {
            get {
                return this.Item.GetTextWithFallback(TranslatableText.SlovenianSloveniaLanguageCode);
            }
            set {
                this.Item.SetText(value, TranslatableText.SlovenianSloveniaLanguageCode);
            }
        }

        public string SpanishSpain {
            get {
                return this.Item.GetTextWithFallback(TranslatableText.SpanishSpainLanguageCode);
            }
            set {
                this.Item.SetText(value, TranslatableText.SpanishSpainLanguageCode);
            }
        }

        public string SwedishFinland {
            get {
                return this.Item.GetTextWithFallback(TranslatableText.SwedishFinlandLanguageCode);
            }
            set {
                this.Item.SetText(value, TranslatableText.SwedishFinlandLanguageCode);
            }
        }

        /// <summary>
        /// Worked example: writing "Abc" here calls SetText("Abc", SwedishSwedenLanguageCode).
        /// Reading the property then calls GetTextWithFallback(SwedishSwedenLanguageCode), so the
        /// round trip goes through one key.
        /// </summary>
        public string SwedishSweden {
            get {
                return this.Item.GetTextWithFallback(TranslatableText.SwedishSwedenLanguageCode);
            }
            set {
                this.Item.SetText(value, TranslatableText.SwedishSwedenLanguageCode);
            }
        }

        /// <summary>
        /// Holds the constructor's titel argument. Like Section, it is only a label and is never
        /// passed to TranslatableText.
        /// </summary>
        public string Title {
            get;
            set;
        }

        /// <summary>
        /// This is the last of the alphabetical run of language properties. Each one is written by
        /// hand rather than generated from a list of codes. A new language needs its own constant
        /// on TranslatableText and both accessors written in this same pattern.
        /// </summary>
        public string TurkishTurkey {
            get {
                return this.Item.GetTextWithFallback(TranslatableText.TurkishTurkeyLanguageCode);
            }
            set {
                this.Item.SetText(value, TranslatableText.TurkishTurkeyLanguageCode);
            }
        }
    }
}
