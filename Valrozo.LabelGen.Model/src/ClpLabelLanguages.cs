/*
 * Holds the fixed, ordered list of Language values that labels of this kind support, and exposes
 * it through SupportedLanguages. The static constructor fills the list once, before the class is
 * first used, so every reader sees the same twenty-three entries in the order they were added.
 */
using System.Collections.Generic;

namespace Valrozo.LabelGen.Model
{
    /// <summary>
    /// Class contains all languages supported by CLP 
    /// </summary>
    public static class ClpLabelLanguages
    {
        private static IList<Language> supportedLanguages;

        /// <summary>
        /// A static constructor runs only once per application domain, so the list is built exactly
        /// one time.
        /// </summary>
        static ClpLabelLanguages()
        {
            supportedLanguages = new List<Language>();
            supportedLanguages.Add(Language.Bulgarian);
            supportedLanguages.Add(Language.Czech);
            supportedLanguages.Add(Language.Danisch);
            supportedLanguages.Add(Language.German);
            supportedLanguages.Add(Language.Greek);
            supportedLanguages.Add(Language.English);
            supportedLanguages.Add(Language.Spanish);
            supportedLanguages.Add(Language.Estonian);
            supportedLanguages.Add(Language.Finnish);
            supportedLanguages.Add(Language.French);
            supportedLanguages.Add(Language.Irish);
            supportedLanguages.Add(Language.Hungarian);
            supportedLanguages.Add(Language.Italian);
            supportedLanguages.Add(Language.Lithuanian);
            supportedLanguages.Add(Language.Latvian);
            supportedLanguages.Add(Language.Maltese);
            supportedLanguages.Add(Language.Dutch);
            supportedLanguages.Add(Language.Polish);
            supportedLanguages.Add(Language.Portuguese);
            supportedLanguages.Add(Language.Romanian);
            supportedLanguages.Add(Language.Slovak);
            supportedLanguages.Add(Language.Slovenian);
            supportedLanguages.Add(Language.Swedish);
        }

        #region Properties (1) 

        /// <summary>
        /// Returns the stored list instance itself, so a change a caller makes through it is seen
        /// by every other reader.
        /// </summary>
        public static IList<Language> SupportedLanguages
        {
            get { return supportedLanguages; }
        } 

        #endregion Properties 
    }
}
