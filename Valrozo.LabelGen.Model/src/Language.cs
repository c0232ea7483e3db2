using System;
using System.Collections.Generic;
using Valrozo.LabelGen.Model.Source.Text;

namespace Valrozo.LabelGen.Model
{
    /// <summary>
    /// 	Predefined Languages. Used for modelling the life cycle of a Language. 
    /// </summary>
    public class Language
    {
        //Constants that contain the code of languages.
        public const string ArabicLanguageCode = "ar";
        public const string BulgarianLanguageCode = "bg";
        /// <summary>
        /// This is a .NET culture name rather than a two-letter code, and Parse and TryParse match
        /// it exactly, so "zh" or "zh-chs" is not found.
        /// </summary>
        public const string ChineseLanguageCode = "zh-CHS";
        public const string CzechLanguageCode = "cs";
        public const string DanischLanguageCode = "da";
        public const string DutchLanguageCode = "nl";
        public const string EnglishLanguageCode = "en";
        public const string EstonianLanguageCode = "et";
        public const string FinnishLanguageCode = "fi";
        public const string FrenchLanguageCode = "fr";
        public const string GermanLanguageCode = "de";
        public const string GreekLanguageCode = "el";
        public const string HungarianLanguageCode = "hu";
        public const string IrishLanguageCode = "ga";
        public const string ItalianLanguageCode = "it";
        public const string JapaneseLanguageCode = "ja";
        public const string KoreanLanguageCode = "ko";
        public const string LatvianLanguageCode = "lv";
        public const string LithuanianLanguageCode = "lt";
        public const string MalteseLanguageCode = "mt";
        public const string NorwegianLanguageCode = "no";
        public const string PolishLanguageCode = "pl";
        public const string PortugueseLanguageCode = "pt";
        public const string RomanianLanguageCode = "ro";
        public const string RussianLanguageCode = "ru";
        public const string SlovakLanguageCode = "sk";
        public const string SlovenianLanguageCode = "sl";
        public const string SpanishLanguageCode = "es";
        public const string SwedishLanguageCode = "sv";
        public const string TurkishLanguageCode = "tr";

        /// <summary>
        ///		Constructor.
        /// </summary>
        /// <param name="languageCode"> The language code. </param>
        /// <param name="displayText"> The display text. </param>
        public Language(string languageCode, string displayText)
        {
            // Neither value is checked, so null or empty codes and texts are stored as given.
            LanguageCode = languageCode;
            DisplayText = displayText;
        }

        /// <summary>
        ///		DisplayText property.
        /// </summary>
        public string DisplayText { get; private set; }

        /// <summary>
        ///		LanguageCode property.
        /// </summary>
        public string LanguageCode { get; private set; }

        #region Predefined Languages

        /// <summary>
        ///		Arabic.
        /// </summary>
        public static Language Arabic = CreateLanguage(ArabicLanguageCode, TextResource.ArabLanguage);

        /// <summary>
        ///		Bulgarian.
        /// </summary>
        public static Language Bulgarian = CreateLanguage(BulgarianLanguageCode, TextResource.BulgarianLanguage);

        /// <summary>
        ///		Chinese.
        /// </summary>
        public static Language Chinese = CreateLanguage(ChineseLanguageCode, TextResource.ChineseLanguage);

        /// <summary>
        ///		Czech.
        /// </summary>
        public static Language Czech = CreateLanguage(CzechLanguageCode, TextResource.CzechLanguage);

        /// <summary>
        ///		Danish.
        /// </summary>
        public static Language Danisch = CreateLanguage(DanischLanguageCode, TextResource.DanishLanguage);

        /// <summary>
        ///		Dutch.
        /// </summary>
        public static Language Dutch = CreateLanguage(DutchLanguageCode, TextResource.NetherlandsLanguage);

        /// <summary>
        ///		English.
        /// </summary>
        public static Language English = CreateLanguage(EnglishLanguageCode, TextResource.EnglishLanguage);

        /// <summary>
        ///		Estonian.
        /// </summary>
        public static Language Estonian = CreateLanguage(EstonianLanguageCode, TextResource.EstonianLanguage);

        /// <summary>
        ///		Finnish.
        /// </summary>
        public static Language Finnish = CreateLanguage(FinnishLanguageCode, TextResource.FinnishLanguage);

        /// <summary>
        ///		French.
        /// </summary>
        public static Language French = CreateLanguage(FrenchLanguageCode, TextResource.FrenchLanguage);

        /// <summary>
        ///		German.
        /// </summary>
        public static Language German = CreateLanguage(GermanLanguageCode, TextResource.GermanLanguage);

        /// <summary>
        ///		Greek.
        /// </summary>
        public static Language Greek = CreateLanguage(GreekLanguageCode, TextResource.GreekLanguage);

        /// <summary>
        ///		Hungarian.
        /// </summary>
        public static Language Hungarian = CreateLanguage(HungarianLanguageCode, TextResource.HungarianLanguage);

        /// <summary>
        ///		Irish.
        /// </summary>
        public static Language Irish = CreateLanguage(IrishLanguageCode, TextResource.IrishLanguage);

        /// <summary>
        ///		Italian.
        /// </summary>
        public static Language Italian = CreateLanguage(ItalianLanguageCode, TextResource.ItalianLanguage);

        /// <summary>
        ///		Japanese.
        /// </summary>
        public static Language Japanese = CreateLanguage(JapaneseLanguageCode, TextResource.JapaneseLanguage);

        /// <summary>
        ///		Korean.
        /// </summary>
        public static Language Korean = CreateLanguage(KoreanLanguageCode, TextResource.KoreanLanguage);

        /// <summary>
        ///		Latvian.
        /// </summary>
        public static Language Latvian = CreateLanguage(LatvianLanguageCode, TextResource.LatvianLanguage);

        /// <summary>
        ///		Lithuanian.
        /// </summary>
        public static Language Lithuanian = CreateLanguage(LithuanianLanguageCode, TextResource.LithuanianLanguage);

        /// <summary>
        ///		Maltese.
        /// </summary>
        public static Language Maltese = CreateLanguage(MalteseLanguageCode, TextResource.MalteseLanguage);

        /// <summary>
        ///		Norwegian.
        /// </summary>
        public static Language Norwegian = CreateLanguage(NorwegianLanguageCode, TextResource.NorwegianLanguage);

        /// <summary>
        ///		Polish.
        /// </summary>
        public static Language Polish = CreateLanguage(PolishLanguageCode, TextResource.PolishLanguage);

        /// <summary>
        ///		Portuguese.
        /// </summary>
        public static Language Portuguese = CreateLanguage(PortugueseLanguageCode, TextResource.PortugueseLanguage);

        /// <summary>
        ///		Romanian.
        /// </summary>
        public static Language Romanian = CreateLanguage(RomanianLanguageCode, TextResource.RomanianLanguage);

        /// <summary>
        ///		Russian.
        /// </summary>
        public static Language Russian = CreateLanguage(RussianLanguageCode, TextResource.RussianLanguage);

        /// <summary>
        ///		Slovak.
        /// </summary>
        public static Language Slovak = CreateLanguage(SlovakLanguageCode, TextResource.SlovakLanguage);

        /// <summary>
        ///		Slovenian.
        /// </summary>
        public static Language Slovenian = CreateLanguage(SlovenianLanguageCode, TextResource.SlovenianLanguage);

        /// <summary>
        ///		Spanish.
        /// </summary>
        public static Language Spanish = CreateLanguage(SpanishLanguageCode, TextResource.SpanishLanguage);

        /// <summary>
        ///		Swedish.
        /// </summary>
        public static Language Swedish = CreateLanguage(SwedishLanguageCode, TextResource.SwedishLanguage);

        /// <summary>
        ///		Turkish.
        /// </summary>
        public static Language Turkish = CreateLanguage(TurkishLanguageCode, TextResource.TurkeyLanguage);

        #endregion

        #region All languages are defined within the enumerator.

        /// <summary>
        ///		Gets all pre-defined languages.
        /// </summary>
        /// <returns> A collection that contains all pre-defined Languages. </returns>
        public static IEnumerable<Language> All()
        {
            // This list is what Parse and TryParse search, so a language defined above but not
            // yielded here cannot be parsed. Each call enumerates lazily and returns the current
            // values of the static fields, in alphabetical order by English name.
            yield return Arabic;
            yield return Bulgarian;
            yield return Chinese;
            yield return Czech;
            yield return Danisch;
            yield return Dutch;
            yield return English;
            yield return Estonian;
            yield return Finnish;
            yield return French;
            yield return German;
            yield return Greek;
            yield return Hungarian;
            yield return Irish;
            yield return Italian;
            yield return Japanese;
            yield return Korean;
            yield return Latvian;
            yield return Lithuanian;
            yield return Maltese;
            yield return Norwegian;
            yield return Polish;
            yield return Portuguese;
            yield return Romanian;
            yield return Russian;
            yield return Slovak;
            yield return Slovenian;
            yield return Spanish;
            yield return Swedish;
            yield return Turkish;
        }
        #endregion

        /// <summary>
        /// Create a new language by code and display text.
        /// </summary>
        /// <param name="languageCode">The code of the language.</param>
        /// <param name="displayText">The display text of the language.</param>
        /// <returns>
        ///Language object with specified code and display text.
        /// </returns>
        public static Language CreateLanguage(string languageCode, string displayText)
        {
            // The result is a new instance that is not part of All(), so Parse and TryParse never
            // return it, and it is never the same reference as a predefined language with the same
            // code.
            return new Language(languageCode, displayText);
        }

        /// <summary>
        ///		Finds a pre-defined language by its code.
        /// </summary>
        /// <param name="languageCode"> The code of the language. </param>
        /// <returns>
        ///		Language object if found. <br />
        ///		Exception, if is not found.
        /// </returns>
        public static Language Parse(string languageCode)
        {
            // Null and empty both raise ArgumentException rather than ArgumentNullException.
            if (string.IsNullOrEmpty(languageCode))
            {
                throw new ArgumentException("languageCode is null or empty.", "languageCode");
            }

            // A linear search over about thirty entries. Codes are unique, so the first match is
            // the only match.
            foreach (Language language in All())
            {
                // String equality here is ordinal and case-sensitive, so "EN" or "en-US" do not
                // match "en".
                if (language.LanguageCode == languageCode)
                {
                    // The shared predefined instance is returned, not a copy, so callers may
                    // compare results by reference.
                    return language;
                }
            }

            // If cannot find, throw exception.
            throw new ArgumentException("unknown languageCode.", "languageCode");
        }

        /// <summary>
        ///		Finds a pre-defined language by its code.
        /// </summary>
        /// <param name="languageCode"> The code of the language. </param>
        /// <returns>
        ///		Language object is the code is valid. <br />
        ///		Null, is the code is invalid.
        /// </returns>
        public static Language TryParse(string languageCode)
        {
            // Unlike Parse, empty or unknown codes give null instead of an exception, so callers
            // must check for null.
            if (string.IsNullOrEmpty(languageCode))
            {
                return null;
            }

            foreach (Language language in All())
            {
                if (language.LanguageCode == languageCode)
                {
                    return language;
                }
            }

            // If cannot find, return null.
            return null;
        }

        #region Object override methods

        /// <summary>
        ///		Override ToString().
        /// </summary>
        /// <returns>
        ///		Returns the language display text.
        /// </returns>
        public override string ToString()
        {
            // Lists that show Language objects display this localized text, not the code. It is
            // null when the resource string is missing.
            return DisplayText;
        }

        #endregion
    }


}
