/*
 * Builds absolute file and folder paths from three roots: the entry executable's folder, a
 * per-user application data folder, and the user's Documents folder. The static constructor fixes
 * the first two roots once per process and creates the application data folder, so later members
 * can rely on it. Paths under application data go through CreatePathRelativeToAppData, which
 * creates the containing folder on each call, while paths under the executable or Documents are
 * only combined. Template lookups come in pairs: application templates sit beside the executable,
 * custom ones under Documents, and both use the same language and template-type layout.
 */
namespace Valrozo.ecDeclare.Infrastructure
{
    using System;
    using System.IO;
    using System.Reflection;

    public class PathHelper
    {
        private static readonly string appDataPath;
        private const string RelativeAppDataPath = @"ecDeclare\ecDeclare 1.0";
        private const string RelativeHelpPath = @"Help\manual.chm";
        private const string RelativeMainDockingLayoutOfLastSessionPath = "MainDockingLayoutOfLastSession.dat";
        private const string RelativePathToApplicationTemplates = "templates";
        private const string RelativePathToLicense = "license.lic";
        private const string RelativePathToProjectFolder = @"ecDeclare 1.0\Projects";
        private const string RelativePathToRecentUsedFiles = "RecentUsedFiles.dat";
        private const string RelativePathToSettings = "Settings.xml";
        private const string RelativePathToUserTemplates = @"ecDeclare 1.0\Templates";
        private const string RelativeReportOutputPath = @"ecDeclare 1.0\Reports";
        private static readonly string exePath;

        static PathHelper()
        {
            // Resolves to the roaming application data folder plus ecDeclare\ecDeclare 1.0; an
            // exception anywhere in this constructor surfaces as a TypeInitializationException on
            // every use of PathHelper.
            appDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), RelativeAppDataPath);
            // Uses the entry assembly's location, so the root follows the started executable
            // rather than the library that holds this class.
            exePath = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
            Directory.CreateDirectory(ApplicationDataPath);
        }

        public static string CreatePathRelativeToAppData(string relativePath)
        {
            string path = Path.Combine(ApplicationDataPath, relativePath);
            // Creates the parent of the combined path, not the path itself: for
            // Data\Directives.xml it creates the Data folder and leaves the file alone. A rooted
            // relativePath makes Path.Combine return it unchanged, so that path's folder is
            // created instead.
            Directory.CreateDirectory(new FileInfo(path).DirectoryName);
            return path;
        }

        public static string CreatePathRelativeToExecutable(string relativePath)
            => 
            Path.Combine(ExecutablePath, relativePath);

        /// <summary>
        /// Unlike the application data variant, no folder is created here, so ProjectFolder and
        /// ReportFolder may name folders that do not exist yet.
        /// </summary>
        public static string CreatePathRelativeToMyDocuments(string relativePath)
            => 
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), relativePath);

        public static string GetApplicationTemplateFolder(string language, string templateType)
            => 
            Path.Combine(ApplicationTemplatesFolder, $"{language}\\{templateType}\\default");

        public static string GetApplicationTemplateLocalizationPath(string language, string templateType)
            => 
            Path.Combine(ApplicationTemplatesFolder, $"{language}\\{templateType}\\default\\localization.xml");

        /// <summary>
        /// This overload has no template type and points at the language-wide
        /// shared\localization.xml instead of a per-type file.
        /// </summary>
        public static string GetApplicationTemplateLocalizationPath(string language)
            => 
            Path.Combine(ApplicationTemplatesFolder, $"{language}\\shared\\localization.xml");

        /// <summary>
        /// Example: language en, templateType report and extension docx give
        /// &lt;exe&gt;\templates\en\report\default\template.docx; the extension is appended after a
        /// dot as given.
        /// </summary>
        public static string GetApplicationTemplatePath(string language, string templateType, string templateExtension)
            => 
            Path.Combine(ApplicationTemplatesFolder, $"{language}\\{templateType}\\default\\template.{templateExtension}");

        public static string GetApplicationTemplateResourceFolder(string language, string templateType)
            => 
            Path.Combine(ApplicationTemplatesFolder, $"{language}\\{templateType}\\default\\resources");

        /// <summary>
        /// Mirrors the application template layout, but is rooted at Documents\ecDeclare
        /// 1.0\Templates.
        /// </summary>
        public static string GetCustomTemplateFolder(string language, string templateType)
            => 
            Path.Combine(CustomTemplatesFolder, $"{language}\\{templateType}\\default");

        public static string GetCustomTemplateLocalizationPath(string language, string templateType)
            => 
            Path.Combine(CustomTemplatesFolder, $"{language}\\{templateType}\\default\\localization.xml");

        public static string GetCustomTemplateLocalizationPath(string language)
            => 
            Path.Combine(CustomTemplatesFolder, $"{language}\\shared\\localization.xml");

        public static string GetCustomTemplatePath(string language, string templateType, string templateExtension)
            => 
            Path.Combine(CustomTemplatesFolder, $"{language}\\{templateType}\\default\\template.{templateExtension}");

        public static string GetCustomTemplateResourceFolder(string language, string templateType)
            => 
            Path.Combine(CustomTemplatesFolder, $"{language}\\{templateType}\\default\\resources");

        private static string ApplicationDataPath =>
            appDataPath;

        public static string ApplicationDefinedDirectivesPath =>
            CreatePathRelativeToExecutable(@"Data\Directives.xml");

        private static string ApplicationTemplatesFolder =>
            CreatePathRelativeToExecutable(RelativePathToApplicationTemplates);

        public static string ApplicationDefinedStandardsPath =>
            CreatePathRelativeToExecutable(@"Data\Standards.xml");

        private static string CustomTemplatesFolder =>
            CreatePathRelativeToMyDocuments(RelativePathToUserTemplates);

        /// <summary>
        /// Each read of an application data property creates its Data folder, so these getters
        /// touch the file system every time.
        /// </summary>
        public static string CustomDefinedDirectivesPath =>
            CreatePathRelativeToAppData(@"Data\Directives.xml");

        public static string CustomDefinedSpecificationsPath =>
            CreatePathRelativeToAppData(@"Data\Specifications.xml");

        public static string CustomDefinedStandardsPath =>
            CreatePathRelativeToAppData(@"Data\Standards.xml");

        public static string ExecutablePath =>
            exePath;

        public static string HelpPath =>
            CreatePathRelativeToExecutable(RelativeHelpPath);

        public static string GetEULAPath =>
            CreatePathRelativeToExecutable(@"data\EULA.pdf");

        public static string LicensePath =>
            CreatePathRelativeToAppData("license.lic");

        public static string LocalizationPath =>
            CreatePathRelativeToExecutable("Localization.xml");

        public static string MainDockingLayoutOfLastSessionPath =>
            CreatePathRelativeToAppData(RelativeMainDockingLayoutOfLastSessionPath);

        public static string ProjectFolder =>
            CreatePathRelativeToMyDocuments(RelativePathToProjectFolder);

        public static string RecentUsedFilesPath =>
            CreatePathRelativeToAppData(RelativePathToRecentUsedFiles);

        public static string ReportFolder =>
            CreatePathRelativeToMyDocuments(RelativeReportOutputPath);

        public static string SettingsPath =>
            CreatePathRelativeToAppData(RelativePathToSettings);

        public static string StakeholdersLibraryPath =>
            CreatePathRelativeToAppData(@"Data\Stakeholders.xml");
    }
}
