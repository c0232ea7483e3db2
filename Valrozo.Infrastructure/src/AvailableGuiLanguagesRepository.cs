using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
namespace Valrozo.Infrastructure
{
    /// <summary>
    /// Repository which contains available languages.
    /// </summary>
    public class AvailableGuiLanguagesRepository : IAvailableGuiLanguagesRepository
    {
        private string fileName;

        /// <summary>
        /// Initializes a new instance of the <see cref="AvailableGuiLanguagesRepository"/> class.
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <exception cref="ArgumentNullException"><paramref name="settings"/> is <see langword="null" />.</exception>
        public AvailableGuiLanguagesRepository(IGuiLanguageManagementSettings settings)
        {
            if (settings == null)
            {
                throw new ArgumentNullException("settings", "settings is null.");
            }

            // The path is captured once, so a later change to settings.LocalizationPath has no
            // effect on this instance.
            this.fileName = settings.LocalizationPath;
        }

        /// <summary>
        /// Returns a collection of languages in <see cref="GuiLanguageOption"/> elements.
        /// </summary>
        /// <returns>A collection of languages in <see cref="GuiLanguageOption"/> elements.</returns>
        public IList<GuiLanguageOption> GetLanguages()
        {
            // A null path, an empty path or a missing file makes this return null rather than an
            // empty list, so callers must check for null.
            if (!String.IsNullOrEmpty(this.fileName) && File.Exists(this.fileName))
            {
                try
                {
                    XDocument document = XDocument.Load(this.fileName);
                    if (document != null)
                    {
                        // Every Language element is matched at any depth. A missing Name,
                        // LocalName or TwoLetterISOLanguageName child becomes null in the option
                        // and is not skipped.
                        return (from languageElement in document.Descendants("Language") select new GuiLanguageOption(languageElement.ReadElementAsString("Name"), languageElement.ReadElementAsString("LocalName"), languageElement.ReadElementAsString("TwoLetterISOLanguageName"))).ToList();
                    }
                }
                catch
                {
                    // Don't handle
                }
            }

            // Load and parse errors are swallowed above, so a broken file also ends here and
            // returns null.
            return null;
        }
    }
}
