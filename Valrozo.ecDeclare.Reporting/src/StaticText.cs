/*
 * Builds a string dictionary of localized static texts for a report output type by layering up to
 * four XML files: application shared, application template-specific, custom shared and custom
 * template-specific. Each later layer overwrites keys from earlier ones, so custom and
 * template-specific texts take precedence. Within each layer only the first language in the
 * preference list whose file exists is read. Unreadable files and malformed elements are skipped
 * silently.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;

using Valrozo.ecDeclare.Infrastructure;

namespace Valrozo.ecDeclare.Reporting {
    /// <summary>
    /// Instances come only from Create, since the constructor is private; the dictionary itself
    /// holds the merged key-to-text entries.
    /// </summary>
    public class StaticText : Dictionary<string, string> {
        private string[] languageItems;
        private StaticText() {
        }

        /// <summary>
        /// Validates the two required arguments, then fills a new instance through Load;
        /// fallbackLanguages may be null or empty.
        /// </summary>
        public static StaticText Create(string outputTypeFolder, string language, string fallbackLanguages) {

            if (string.IsNullOrEmpty(outputTypeFolder)) {
                throw new ArgumentException("outputTypeFolder is null or empty.", "outputTypeFolder");
            }

            if (string.IsNullOrEmpty(language)) {
                throw new ArgumentException("language is null or empty.", "language");
            }

            var result = new StaticText();
            result.Load(outputTypeFolder, language, fallbackLanguages);
            return result;
        }

        /// <summary>
        /// Load does not clear existing entries, so calling it again layers the newly found files
        /// over what is already there.
        /// </summary>
        public void Load(string outputTypeFolder, string language, string fallbackLanguages ) {
            GetLanguages(language, fallbackLanguages);
            LoadApplicationShared();
            LoadApplicationTemplateSpecific(outputTypeFolder);
            LoadCustomShared();
            LoadCustomTemplateSpecific(outputTypeFolder);
        }

        /// <summary>
        /// Null or empty keys and values are ignored, and an existing key is overwritten, which is
        /// what lets later layers replace earlier ones.
        /// </summary>
        private void AddValueToDictionay(string key, string value) {
            if (!string.IsNullOrEmpty(key) && !string.IsNullOrEmpty(value)) {
                if (ContainsKey(key)) {
                    this[key] = value;
                }
                else {
                    Add(key, value);
                }
            }
        }

        /// <summary>
        /// For example, "de" with "en" gives de then en, while a null fallback gives just de,
        /// because the empty entry after ';' is dropped.
        /// </summary>
        private void GetLanguages(string language, string fallbackLanguages) {
            string languages = string.Format("{0};{1}", language, fallbackLanguages ?? string.Empty);
            languageItems = languages.Split(new[] {';'}, StringSplitOptions.RemoveEmptyEntries);
        }

        private void LoadApplicationShared() {

            // The break stops at the first language with a file, so fallback files are never
            // merged into a language that was found.
            foreach (string language in languageItems) {
                var path = PathHelper.GetApplicationTemplateLocalizationPath(language);
                if (File.Exists(path)) {
                    LoadTextFromFile(path);
                    break;
                }
            }
        }

        private void LoadApplicationTemplateSpecific(string outputTypeFolder) {
            foreach (string language in languageItems) {
                var path = PathHelper.GetApplicationTemplateLocalizationPath(language, outputTypeFolder);
                if (File.Exists(path)) {
                    LoadTextFromFile(path);
                    break;
                }
            }
        }

        private void LoadCustomShared() {
            foreach (string language in languageItems) {
                var path = PathHelper.GetCustomTemplateLocalizationPath(language);
                if (File.Exists(path)) {
                    LoadTextFromFile(path);
                    break;
                }
            }
        }

        private void LoadCustomTemplateSpecific(string outputTypeFolder) {
            foreach (string language in languageItems) {
                var path = PathHelper.GetCustomTemplateLocalizationPath(language, outputTypeFolder);
                if (File.Exists(path)) {
                    LoadTextFromFile(path);
                    break;
                }
            }
        }

        private void LoadTextFromFile(string path) {
            try {
                // Any failure loading or parsing the file is swallowed; entries added from it
                // before the failure stay in the dictionary.
                var xmlDoc = XDocument.Load(path);

                var stringValueElements = xmlDoc.Root.Elements("StringValue");

                foreach (var element in stringValueElements) {
                    ProcessStringValueElement(element);
                }
            }
            catch {

            }
        }

        private void ProcessStringValueElement(XElement stringValueElement) {
            try {
                // A StringValue element without a key attribute throws on .Value here and is
                // skipped by the catch; the element's text content is the value.
                string key = stringValueElement.Attribute("key").Value;
                string value = stringValueElement.Value;
                AddValueToDictionay(key, value);                

            }
            catch {

            }
        }
    }
}
