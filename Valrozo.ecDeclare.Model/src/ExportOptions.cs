/*
 * Holds export settings: a country-display flag and a language list that starts empty rather than
 * null.
 */
using System.Collections.ObjectModel;

namespace Valrozo.ecDeclare.Model
{
    public class ExportOptions
    {
        public ExportOptions()
        {
            ExportLanguages = new Collection<Language>();
        }
        public bool ShowExportCountries { get; set; }

        public Collection<Language> ExportLanguages { set; get; }
    }
}
