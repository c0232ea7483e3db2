namespace Valrozo.LabelGen.Model
{
    using System.Collections.Generic;

    /// <summary>
    /// Defines the supported languages for safety labels.
    /// </summary>
    public static class SafetyLabelLanguages
    {
        /// <summary>
        /// The supported languages.
        /// </summary>
        private static IList<Language> supportedLanguages;

        /// <summary>
        /// Initializes static members of the <see cref="SafetyLabelLanguages"/> class. 
        /// </summary>
        static SafetyLabelLanguages()
        {
            // The list is built once per application domain. The order of the Add calls is the
            // order callers see in SupportedLanguages.
            supportedLanguages = new List<Language>();
            supportedLanguages.Add(Language.Arabic);
            supportedLanguages.Add(Language.Danisch);
            supportedLanguages.Add(Language.Dutch);
            supportedLanguages.Add(Language.English);
            supportedLanguages.Add(Language.Finnish);
            supportedLanguages.Add(Language.French);
            supportedLanguages.Add(Language.German);
            supportedLanguages.Add(Language.Greek);
            supportedLanguages.Add(Language.Italian);
            supportedLanguages.Add(Language.Norwegian);
            supportedLanguages.Add(Language.Portuguese);
            supportedLanguages.Add(Language.Russian);
            supportedLanguages.Add(Language.Spanish);
            supportedLanguages.Add(Language.Swedish);
            supportedLanguages.Add(Language.Turkish);
        }

        /// <summary>
        /// Gets the supported languages for safety labels.
        /// </summary>
        public static IList<Language> SupportedLanguages
        {
            get
            {
                // The same list instance is returned on every call, so any change made through it
                // is seen by every other caller.
                return supportedLanguages;
            }
        }
    }
}
