using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using Valrozo.ecDeclare.Model.Source.Declaration;

namespace Valrozo.ecDeclare.Model
{
    /// <summary>
    /// Class Language.
    /// </summary>
    public class Language
    {
        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Language" /> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="cultureName">Name of the culture.</param>
        /// <exception cref="System.ArgumentException">
        /// name is null or empty.
        /// or
        /// cultureName is null or empty.
        /// </exception>
        public Language(string name, string cultureName)
            : this(name, cultureName, false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Language" /> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="cultureName">Name of the culture.</param>
        /// <param name="availableForExport">if set to <c>true</c> [available for export].</param>
        /// <exception cref="System.ArgumentException">
        /// name is null or empty.
        /// or
        /// cultureName is null or empty.
        /// </exception>
        public Language(string name, string cultureName, bool availableForExport)
        {
            // Empty strings are rejected here because the CultureInfo constructor would otherwise
            // accept an empty name as the invariant culture.
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentException("name is null or empty.", "name");
            }

            if (string.IsNullOrEmpty(cultureName))
            {
                throw new ArgumentException("cultureName is null or empty.", "cultureName");
            }

            // Name is the display text passed in. The static properties pass a resource string, so
            // it follows the UI culture that is active when the property is read.
            Name = name;

            // An unknown or malformed cultureName throws from the CultureInfo constructor. Name
            // has already been assigned by then, but the object is never returned.
            CultureInfo = new CultureInfo(cultureName);
            // Only this constructor can set export availability. The other two always leave it
            // false.
            AvailableForExport = availableForExport;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Language" /> class.
        /// </summary>
        /// <param name="cultureInfo">The culture information.</param>
        /// <exception cref="System.ArgumentNullException">cultureInfo is null.</exception>
        public Language(CultureInfo cultureInfo)
        {
            if (cultureInfo == null)
            {
                throw new ArgumentNullException("cultureInfo", "cultureInfo is null.");
            }

            // Name here is the English name of the culture, not the localized resource text the
            // static properties use. For a "de-DE" culture it is "German (Germany)", not the
            // resource string behind Language.German.
            Name = cultureInfo.EnglishName;
            // AvailableForExport stays false for every instance built from a CultureInfo, even one
            // whose culture matches an exportable language.
            CultureInfo = cultureInfo;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the bulgarian.
        /// </summary>
        /// <value>The bulgarian.</value>
        public static Language Bulgarian
        {
            // Every read builds a new instance. The class does not override Equals, so two reads
            // of the same property never compare equal with == or Equals. Compare CultureInfo.Name
            // instead.
            get
            {
                // Marked available for export. Only Bulgarian, Danish, Dutch, English, French,
                // German and Portuguese pass true. All the others use the two-argument constructor
                // and are not exportable.
                return new Language(LanguagesResource.Bulgarian, "bg-BG", true);
            }
        }

        /// <summary>
        /// Gets the czeck.
        /// </summary>
        /// <value>The czeck.</value>
        public static Language Czeck
        {
            get
            {
                return new Language(LanguagesResource.Czeck, "cs-CZ");
            }
        }

        /// <summary>
        /// Gets the danish.
        /// </summary>
        /// <value>The danish.</value>
        public static Language Danish
        {
            get
            {
                return new Language(LanguagesResource.Danish, "da-DK", true);
            }
        }

        /// <summary>
        /// Gets the dutch.
        /// </summary>
        /// <value>The dutch.</value>
        public static Language Dutch
        {
            get
            {
                return new Language(LanguagesResource.Dutch, "nl-NL", true);
            }
        }

        /// <summary>
        /// Gets the English.
        /// </summary>
        /// <value>The english.</value>
        public static Language English
        {
            get
            {
                return new Language(LanguagesResource.English, "en-GB", true);
            }
        }

        /// <summary>
        /// Gets the estonian.
        /// </summary>
        /// <value>The estonian.</value>
        public static Language Estonian
        {
            get
            {
                return new Language(LanguagesResource.Estonian, "et-EE");
            }
        }

        /// <summary>
        /// Gets the finnish.
        /// </summary>
        /// <value>The finnish.</value>
        public static Language Finnish
        {
            get
            {
                return new Language(LanguagesResource.Finnish, "fi-FI");
            }
        }

        /// <summary>
        /// Gets the french.
        /// </summary>
        /// <value>The french.</value>
        public static Language French
        {
            get
            {
                return new Language(LanguagesResource.French, "fr-FR", true);
            }
        }

        /// <summary>
        /// Gets the german.
        /// </summary>
        /// <value>The german.</value>
        public static Language German
        {
            get
            {
                return new Language(LanguagesResource.German, "de-DE", true);
            }
        }

        /// <summary>
        /// Gets the greek.
        /// </summary>
        /// <value>The greek.</value>
        public static Language Greek
        {
            get
            {
                return new Language(LanguagesResource.Greek, "el-GR");
            }
        }

        /// <summary>
        /// Gets the hungarian.
        /// </summary>
        /// <value>The hungarian.</value>
        public static Language Hungarian
        {
            get
            {
                return new Language(LanguagesResource.Hungarian, "hu-HU");
            }
        }

        /// <summary>
        /// Gets the icelandic.
        /// </summary>
        /// <value>The icelandic.</value>
        public static Language Icelandic
        {
            get
            {
                return new Language(LanguagesResource.Icelandic, "is-IS");
            }
        }

        /// <summary>
        /// Gets the italian.
        /// </summary>
        /// <value>The italian.</value>
        public static Language Italian
        {
            get
            {
                return new Language(LanguagesResource.Italian, "it-IT");
            }
        }

        /// <summary>
        /// Gets the latvian.
        /// </summary>
        /// <value>The latvian.</value>
        public static Language Latvian
        {
            get
            {
                return new Language(LanguagesResource.Latvian, "lv-LV");
            }
        }

        /// <summary>
        /// Gets the lithuanian.
        /// </summary>
        /// <value>The lithuanian.</value>
        public static Language Lithuanian
        {
            get
            {
                return new Language(LanguagesResource.Lithuanian, "lt-LT");
            }
        }

        /// <summary>
        /// Gets the maltese.
        /// </summary>
        /// <value>The maltese.</value>
        public static Language Maltese
        {
            get
            {
                return new Language(LanguagesResource.Maltese, "mt-MT");
            }
        }

        /// <summary>
        /// Gets the norwegian.
        /// </summary>
        /// <value>The norwegian.</value>
        public static Language Norwegian
        {
            get
            {
                // Norwegian is built on the Nynorsk culture "nn-NO". TryParse therefore matches
                // only "nn" and "nn-NO", and returns null for "no", "nb" and "nb-NO".
                return new Language(LanguagesResource.Norwegian, "nn-NO");
            }
        }

        /// <summary>
        /// Gets the polish.
        /// </summary>
        /// <value>The polish.</value>
        public static Language Polish
        {
            get
            {
                return new Language(LanguagesResource.Polish, "pl-PL");
            }
        }

        /// <summary>
        /// Gets the portuguese.
        /// </summary>
        /// <value>The portuguese.</value>
        public static Language Portuguese
        {
            get
            {
                return new Language(LanguagesResource.Portuguese, "pt-PT", true);
            }
        }

        /// <summary>
        /// Gets the romanian.
        /// </summary>
        /// <value>The romanian.</value>
        public static Language Romanian
        {
            get
            {
                return new Language(LanguagesResource.Romanian, "ro-RO");
            }
        }

        /// <summary>
        /// Gets the slovak.
        /// </summary>
        /// <value>The slovak.</value>
        public static Language Slovak
        {
            get
            {
                return new Language(LanguagesResource.Slovak, "sk-SK");
            }
        }

        /// <summary>
        /// Gets the slovenian.
        /// </summary>
        /// <value>The slovenian.</value>
        public static Language Slovenian
        {
            get
            {
                return new Language(LanguagesResource.Slovenian, "sl-SI");
            }
        }

        /// <summary>
        /// Gets the spanish.
        /// </summary>
        /// <value>The spanish.</value>
        public static Language Spanish
        {
            get
            {
                return new Language(LanguagesResource.Spanish, "es-ES");
            }
        }

        /// <summary>
        /// Gets the swedish.
        /// </summary>
        /// <value>The swedish.</value>
        public static Language Swedish
        {
            get
            {
                return new Language(LanguagesResource.Swedish, "sv-SE");
            }
        }

        /// <summary>
        /// Gets the turkish.
        /// </summary>
        /// <value>The turkish.</value>
        public static Language Turkish
        {
            get
            {
                return new Language(LanguagesResource.Turkish, "tr-TR");
            }
        }

        /// <summary>
        /// Gets a value indicating whether [available for export].
        /// </summary>
        /// <value><c>true</c> if [available for export]; otherwise, <c>false</c>.</value>
        public bool AvailableForExport { get; private set; }

        /// <summary>
        /// Gets the culture info.
        /// </summary>
        /// <value>The culture info.</value>
        public CultureInfo CultureInfo { get; private set; }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; private set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Creates the collection.
        /// </summary>
        /// <returns>Languages List.</returns>
        public static ReadOnlyCollection<Language> CreateCollection()
        {
            // The list order is the order callers receive, not alphabetical by English name.
            // Icelandic, Norwegian and Turkish come last. Each call creates 25 new Language
            // instances, with names resolved in the current UI culture.
            var languages = new List<Language>
                               {
                                   Bulgarian, 
                                   Spanish, 
                                   Czeck, 
                                   Danish, 
                                   German, 
                                   Estonian, 
                                   Greek, 
                                   English, 
                                   French, 
                                   Italian, 
                                   Latvian, 
                                   Lithuanian, 
                                   Hungarian, 
                                   Maltese, 
                                   Dutch, 
                                   Polish, 
                                   Portuguese, 
                                   Romanian, 
                                   Slovak, 
                                   Slovenian, 
                                   Finnish, 
                                   Swedish, 
                                   Icelandic, 
                                   Norwegian, 
                                   Turkish
                               };

            // The wrapper stops callers from adding or removing items. The Language objects are
            // not shared, so one caller's copy never affects another's.
            return new ReadOnlyCollection<Language>(languages);
        }

        /// <summary>
        /// Tries the parse.
        /// </summary>
        /// <param name="cultureCode">The culture code.</param>
        /// <returns>A <see cref="Language" />.  If the code does not match any language null is returned.</returns>
        public static Language TryParse(string cultureCode)
        {
            Language result = null;

            // Null and empty input return null rather than throwing, the same result as an
            // unrecognized code.
            if (string.IsNullOrEmpty(cultureCode))
            {
               return result;
            }

            // Matching is exact and case-sensitive. "EN", "en-us" and "en-US" all return null.
            // Only the bare language code and the one region code listed are accepted, so "en-GB"
            // and "en" both give English.
            switch (cultureCode)
            {
                case "bg":
                case "bg-BG":
                    result = Bulgarian;
                    break;
                case "cs":
                case "cs-CZ":
                    result = Czeck;
                    break;
                case "da":
                case "da-DK":
                    result = Danish;
                    break;
                case "nl":
                case "nl-NL":
                    result = Dutch;
                    break;
                case "en":
                case "en-GB":
                    result = English;
                    break;
                case "et":
                case "et-EE":
                    result = Estonian;
                    break;
                case "fi":
                case "fi-FI":
                    result = Finnish;
                    break;
                case "fr":
                case "fr-FR":
                    result = French;
                    break;
                case "de":
                case "de-DE":
                    result = German;
                    break;
                case "el":
                case "el-GR":
                    result = Greek;
                    break;
                case "hu":
                case "hu-HU":
                    result = Hungarian;
                    break;
                case "is":
                case "is-IS":
                    result = Icelandic;
                    break;
                case "it":
                case "it-IT":
                    result = Italian;
                    break;
                case "lv":
                case "lv-LV":
                    result = Latvian;
                    break;
                case "lt":
                case "lt-LT":
                    result = Lithuanian;
                    break;
                case "mt":
                case "mt-MT":
                    result = Maltese;
                    break;
                case "nn":
                case "nn-NO":
                    result = Norwegian;
                    break;
                case "pl":
                case "pl-PL":
                    result = Polish;
                    break;
                case "pt":
                case "pt-PT":
                    result = Portuguese;
                    break;
                case "ro":
                case "ro-RO":
                    result = Romanian;
                    break;
                case "sk":
                case "sk-SK":
                    result = Slovak;
                    break;
                case "sl":
                case "sl-SI":
                    result = Slovenian;
                    break;
                case "es":
                case "es-ES":
                    result = Spanish;
                    break;
                case "sv":
                case "sv-SE":
                    result = Swedish;
                    break;
                case "tr":
                case "tr-TR":
                    result = Turkish;
                    break;
            }

            // Null means no match. Callers must check for it before using the result.
            return result;
        }

        #endregion
    }
}
