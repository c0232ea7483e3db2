namespace Valrozo.LabelGen.Infrastructure
{
    using System;
    using System.IO;

    /// <summary>
    /// Resolves the files LabelGen uses: user files under the roaming application data folder
    /// "Labelgen\Labelgen 2.0" (next to the licence file), and shipped files in the "Data" and
    /// "Help" folders beside the executable (the folder of this assembly).
    /// </summary>
    public static class PathHelper
    {
        private static readonly string appDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Labelgen", "Labelgen 2.0");
        private static readonly string exePath = Path.GetDirectoryName(typeof(PathHelper).Assembly.Location);

        public static string DefaultPrintTemplatePath =>
            CreatePathRelativeToExecutable("Data", "PrintTemplates.xml");

        public static string GetEULAPath =>
            CreatePathRelativeToExecutable("Data", "EULA.pdf");

        public static string GetHazardSentencesPath =>
            CreatePathRelativeToExecutable("Data", "HazardSentences.xml");

        public static string GetPrecautionarySentencesPath =>
            CreatePathRelativeToExecutable("Data", "PrecautionarySentences.xml");

        public static string GetSupplementalInformationPath =>
            CreatePathRelativeToExecutable("Data", "SupplementalInformation.xml");

        public static string HelpPath =>
            CreatePathRelativeToExecutable("Help", "manual.chm");

        public static string PrintTemplatePath =>
            CreatePathRelativeToAppData("PrintTemplates.xml");

        public static string RecentUsedFilesPath =>
            CreatePathRelativeToAppData("RecentUsedFiles.dat");

        public static string SupplierInfoPath =>
            CreatePathRelativeToAppData("Supplier.xml");

        /// <summary>
        /// Also creates the application data folder, so callers may write the returned file.
        /// </summary>
        private static string CreatePathRelativeToAppData(string fileName)
        {
            Directory.CreateDirectory(appDataPath);
            return Path.Combine(appDataPath, fileName);
        }

        private static string CreatePathRelativeToExecutable(string folder, string fileName)
        {
            return Path.Combine(exePath, folder, fileName);
        }
    }
}
