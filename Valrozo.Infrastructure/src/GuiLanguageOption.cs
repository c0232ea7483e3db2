namespace Valrozo.Infrastructure
{
    /// <summary>
    /// A class to store GUI Language option.
    /// </summary>
    public class GuiLanguageOption
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GuiLanguageOption"/> class.
        /// </summary>
        /// <param name="name">English name of language.</param>
        /// <param name="localName">Local name of language.</param>
        /// <param name="twoLetterISOLanguageName">TwoLetterISOLanguageName of language.</param>
        public GuiLanguageOption(string name, string localName, string twoLetterISOLanguageName)
        {
            // None of the values is validated, so any of them may be null.
            this.Name = name;
            this.LocalName = localName;
            this.TwoLetterISOLanguageName = twoLetterISOLanguageName;
        }

        /// <summary>
        /// Gets the display name of the option.
        /// </summary>
        public string DisplayName => $"{this.Name} ({this.LocalName})";

        /// <summary>
        /// Gets the local name of the language. This is the display name in the local culture.
        /// </summary>
        public string LocalName { get; private set; }

        /// <summary>
        /// Gets the name of the language. This is the English language learlization.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Gets the Two-letter ISO Language name of the language. For further reference see: <see href="https://www.microsoft.com/resources/msdn/goglobal/default.mspx"/>.
        /// </summary>
        public string TwoLetterISOLanguageName { get; private set; }
    }
}
