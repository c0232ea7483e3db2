/*
 * Holds the region names shared by the shell and modules, so that views are placed into regions by
 * constant rather than by repeated string literals.
 */
namespace Valrozo.ecDeclare.Infrastructure.UI.Wpf {
    public static class ShellRegionNames {
        public const string MainRegion = "MainRegion";
        public const string ExportRegion = "ExportRegion";
        public const string LanguageChoiceRegion = "LanguageChoiceRegion";
        public const string DataInputRegion = "DataInputRegion";
        /// <summary>
        /// Regions are matched by exact string, so this spelling must stay identical wherever the
        /// region is declared.
        /// </summary>
        public const string DataInputTabcontroleRegion = "DataInputTabcontroleRegion";
        public const string PreviewRegion = "PreviewRegion";
        public const string TranslationsRegion = "TranslationsRegion";
    }
}
