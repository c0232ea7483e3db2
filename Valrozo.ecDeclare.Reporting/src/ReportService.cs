/*
 * Produces word-processing reports from an RTF template and either prints them, optionally through
 * a preview, or saves them to a file the user picks. Both paths first resolve a template,
 * preferring a custom copy over the application copy, and store its path and resource folder in
 * fields that the background work later reads. Report data is fetched and the document generated
 * on a BackgroundWorker, with the caller's UI culture copied over. A wait state is enabled just
 * before the worker starts and cleared when its completion handler runs. Missing templates, copy
 * failures and generation or save errors are shown through the message box service. For saving,
 * the template's resource folder is first copied beside the chosen file.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Printing;
using System.Reflection;
using System.Threading;

using Aspose.Words;

using Valrozo.Infrastructure;
using Valrozo.ecDeclare.Infrastructure;

namespace Valrozo.ecDeclare.Reporting
{
    /// <summary>
    /// Holds the injected UI and data services, plus the template and target paths resolved by the
    /// most recent Print or ReportTo call.
    /// </summary>
    public class ReportService
    {
        private IMessageBoxService messageBoxService;
        private IPrintDialogService printDialogService;
        private IReportDataService reportDataService;
        private ISaveFileService saveFileService;
        /// <summary>
        /// Set from the save dialog's FileName in CreateFoldersAndFilePaths and read by the export
        /// worker when it saves.
        /// </summary>
        private string targetFileName;
        /// <summary>
        /// Null when no template was found; both Print and CreateFoldersAndFilePaths check this
        /// before starting any work.
        /// </summary>
        private string templateFilePath;
        /// <summary>
        /// Resource folder of whichever template was found; it stays null when no template matches.
        /// </summary>
        private string templateResourceFolder;
        private IUserSession userSession;
        private IWaitService waitService;

        /// <summary>
        /// Every dependency is required, and the null checks throw ArgumentNullException before any
        /// field is assigned or any folder is created.
        /// </summary>
        public ReportService(IReportDataService reportDataService, IUserSession userSession, ISaveFileService saveFileService, IMessageBoxService messageBoxService, IWaitService waitService, IPrintDialogService printDialogService)
        {
            if (reportDataService == null) {
                throw new ArgumentNullException("reportDataService", "reportDataService is null.");
            }

            if (userSession == null) {
                throw new ArgumentNullException("userSession", "userSession is null.");
            }

            if (saveFileService == null) {
                throw new ArgumentNullException("saveFileService", "saveFileService is null.");
            }

            if (messageBoxService == null) {
                throw new ArgumentNullException("messageBoxService", "messageBoxService is null.");
            }

            if (waitService == null) {
                throw new ArgumentNullException("waitService", "waitService is null.");
            }

            if (printDialogService == null) {
                throw new ArgumentNullException("printDialogService", "printDialogService is null.");
            }

            this.reportDataService = reportDataService;
            this.userSession = userSession;
            this.saveFileService = saveFileService;
            this.messageBoxService = messageBoxService;
            this.waitService = waitService;
            this.printDialogService = printDialogService;

            // Overwrite prompt is set here, since Configure leaves it as it is.
            this.saveFileService.OverwritePrompt = true;

            // Creates the report folder if it is missing, before the save dialog configuration is
            // applied.
            string reportFolder = PathHelper.ReportFolder;
            if (!Directory.Exists(reportFolder)) {
                Directory.CreateDirectory(reportFolder);
            }

            // Applies the stored "reportfile" configuration; ReportTo later updates the
            // InitialDirectory of that same configuration.
            this.saveFileService.Configure("reportfile");

            //accessLicense
            Stream licenseStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(
                "Valrozo.ecDeclare.Reporting.Source.Aspose.Words.lic");
            // The Aspose.Words license is read from a resource stream embedded in this assembly,
            // once per service instance, before any report call.
            Aspose.Words.License license = new Aspose.Words.License();
            license.SetLicense(licenseStream);
        }

        /// <summary>
        /// Generates the report from the neutral RTF template and prints it, either directly on the
        /// worker thread or, when showPreview is true, through a preview opened from the completion
        /// handler.
        /// </summary>
        public void Print(bool showPreview) {
            //when the OS has no print queue available, printing is skipped

            try {
                // A PrintServerException ends the call at once: no message is shown, no dialog
                // opens and the wait state is never touched.
                using (var printServer = new LocalPrintServer()) {
                    printServer.GetPrintQueues();
                }
            }
            catch (PrintServerException) {
                return;
            }

            // Cancelling the print dialog ends the call before any template lookup or wait state.
            if (!printDialogService.ShowPrintDialog()) {
                return;
            }

            // Only the "neutral" language is tried here, because no fallbacks are passed; the
            // result lands in templateFilePath and templateResourceFolder.
            GetTemplateFilePath("wordprocessing", "rtf", "neutral", null);

            if (templateFilePath == null) {
                messageBoxService.ShowError(ReportServiceResource.TemplateNotFoundError);
                return;
            }

            using (BackgroundWorker worker = new BackgroundWorker()) {
                var reporter = new WordProcessorReporter();

                // The culture is captured on the calling thread because DoWork runs on another
                // thread, whose UI culture is set from this value before data retrieval and
                // generation.
                var uiCulture = Thread.CurrentThread.CurrentUICulture;

                worker.DoWork += (sender, e) => {
                    Thread.CurrentThread.CurrentUICulture = uiCulture;
                    var data = reportDataService.GetReportGeneratorData();

                    var reportResult = reporter.Generate(templateFilePath, data);

                    if (reportResult.HasResult) {
                        //with preview, the result is printed from the preview window in the main thread
                        if (!showPreview) {
                            // Printing without preview happens inside DoWork, so any exception it
                            // raises reaches the completion handler as e.Error.
                            WordProcessorReporter.Print(reportResult.Result, printDialogService, false);
                        }
                    }

                    // The whole result, errors included, is handed to the completion handler.
                    e.Result = reportResult;
                };

                worker.RunWorkerCompleted += (sender, e) => {
                    // Clears the wait state that was enabled before RunWorkerAsync, whatever the
                    // outcome.
                    waitService.DisableWaitState();

                    // Result is read only when Error is null, because reading
                    // RunWorkerCompletedEventArgs.Result after a failed DoWork throws instead of
                    // returning a value.
                    var result = e.Error == null ? e.Result as ReportGenerationResult<Document> : null;

                    if (e.Error != null) {
                        messageBoxService.ShowError(ReportServiceResource.ErrorDuringPrint);
                    }
                    else if (result.HasErrors) {
                        messageBoxService.ShowError(result.ErrorMessage);
                    }
                    else {
                        // Without preview nothing is left to do here, since DoWork already printed
                        // the document.
                        if (showPreview)
                        {
                            //render into fixed page into current thread

                            waitService.EnableWaitState();
                            // The wait state is turned on again just for the preview, and any
                            // exception there is reduced to the generic print error.
                            try
                            {
                                WordProcessorReporter.PrintPreview(result.Result, printDialogService, false);
                            }
                            catch
                            {
                                messageBoxService.ShowError(ReportServiceResource.ErrorDuringPrint);
                            }                            
                            finally
                            {
                                waitService.DisableWaitState();
                            }
                        }
                    }
                };

                // The wait state is enabled only after a template exists and right before the
                // worker starts, so every early return above leaves it off.
                waitService.EnableWaitState();

                worker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Saves the report through a WordProcessorReporter; fileExtension is used only to set up
        /// the save dialog's filter, default extension and file name.
        /// </summary>
        public void ReportToWordProcessor(string fileExtension) {
            ReportTo(fileExtension, new WordProcessorReporter());
        }

        /// <summary>
        /// Copies every file, overwriting existing ones, then recurses into each subfolder,
        /// creating destination folders as needed. For example, a source R holding a.png and folder
        /// img yields dest\a.png and then CopyFolder(R\img, dest\img). A missing source folder
        /// throws InvalidOperationException.
        /// </summary>
        private static void CopyFolder(string sourceFolder, string destFolder) {
            if (string.IsNullOrEmpty(sourceFolder)) {
                throw new ArgumentException("sourceFolder is null or empty.", "sourceFolder");
            }

            if (string.IsNullOrEmpty(destFolder)) {
                throw new ArgumentException("destFolder is null or empty.", "destFolder");
            }

            if (!Directory.Exists(sourceFolder)) {
                throw new InvalidOperationException("The specified source folder does not exists");
            }

            if (!Directory.Exists(destFolder)) {
                Directory.CreateDirectory(destFolder);
            }

            Array.ForEach(Directory.GetFiles(sourceFolder),
                          file => File.Copy(file, Path.Combine(destFolder, Path.GetFileName(file)), true));
            Array.ForEach(Directory.GetDirectories(sourceFolder),
                          folder => CopyFolder(folder, Path.Combine(destFolder, Path.GetFileName(folder))));
        }

        /// <summary>
        /// Resolves the template, then copies its resource folder into a Resources folder beside
        /// the file chosen in the save dialog, so saveFileService.FileName must already hold that
        /// choice. Returns false after showing an error when no template exists or the copy fails.
        /// </summary>
        private bool CreateFoldersAndFilePaths(string outputTypeFolder, string templateExtention) {
            GetTemplateFilePath(outputTypeFolder, templateExtention, "neutral", null);

            if (templateFilePath == null) {
                messageBoxService.ShowError(ReportServiceResource.TemplateNotFoundError);
                return false;
            }

            targetFileName = saveFileService.FileName;

            // For a chosen file Out\report.docx this gives Out\Resources.
            string targetResourceStoreFolder = Path.Combine(Path.GetDirectoryName(targetFileName), "Resources");

            // Any exception from the copy, including those CopyFolder throws, is caught below,
            // shown as one message and stops the export.
            try {
                // Directory.Exists returns false for a null folder, so a template without
                // resources skips the copy and still succeeds.
                if (Directory.Exists(templateResourceFolder)) {
                    CopyFolder(templateResourceFolder, targetResourceStoreFolder);
                }
            }
            catch {
                messageBoxService.ShowError(ReportServiceResource.CopyBaggageFilesError);

                return false;
            }

            return true;
        }

        //projde vsemi cestami a najde prvni spravny resource vrati prazdny nebo skutecnou cestu k ni
        private void GetTemplateFilePath(string outputTypeFolder, string templateExtention, string language, string fallbackLanguages) {
            // The language and fallbacks are joined with ';' and split with empty entries dropped:
            // "neutral" with null fallbacks gives "neutral;" and so the single item neutral, while
            // "de" with "en;fr" gives de, en, fr in that order.
            string languages = string.Format("{0};{1}", language, fallbackLanguages ?? string.Empty);
            string[] items = languages.Split(new[] {';'}, StringSplitOptions.RemoveEmptyEntries);

            // Both fields are reset first, so a failed lookup never leaves a template from an
            // earlier call.
            templateFilePath = null;
            templateResourceFolder = null;


            // For each language, a custom template wins over the application template, and the
            // first language with any existing file ends the search; its resource folder comes
            // from the same location kind.
            foreach (string lang in items) {
                templateFilePath = PathHelper.GetCustomTemplatePath(lang, outputTypeFolder, templateExtention);
                if (File.Exists(templateFilePath)) {
                    templateResourceFolder = PathHelper.GetCustomTemplateResourceFolder(lang, outputTypeFolder);
                    break;
                }

                templateFilePath = PathHelper.GetApplicationTemplatePath(lang, outputTypeFolder, templateExtention);
                if (File.Exists(templateFilePath)) {
                    templateResourceFolder = PathHelper.GetApplicationTemplateResourceFolder(lang, outputTypeFolder);
                    break;
                }

                // Clearing the path after both misses keeps it null when the loop ends without a
                // match.
                templateFilePath = null;
            }
        }

        /// <summary>
        /// Shows the save dialog and, only on a true result, resolves the template, copies
        /// resources and runs generation and saving on a worker. DoWork passes errors as a string
        /// in e.Result, so a null result means success.
        /// </summary>
        private void ReportTo<T>(string fileExtension, IReportGenerator<T> reporter) where T : class {
            SetupSaveDialogProcessor(fileExtension);

            var uiCulture = Thread.CurrentThread.CurrentUICulture;

            // ShowDialog returns a nullable bool; null and false are both treated as cancel.
            var saveResult = saveFileService.ShowDialog(null);

            if (saveResult.HasValue && saveResult.Value) {
                // The chosen file's folder becomes the starting folder of the "reportfile" dialog
                // configuration for later exports.
                saveFileService.GetConfiguration("reportfile").InitialDirectory =
                    new FileInfo(saveFileService.FileName).DirectoryName;

                // The template is always the RTF word-processing one, whatever extension was
                // chosen in the dialog.
                string templateExtention = "rtf";
                string outputTypeFolder = "wordprocessing";
                bool proceed = CreateFoldersAndFilePaths(outputTypeFolder, templateExtention);

                if (!proceed) {
                    return;
                }

                using (BackgroundWorker worker = new BackgroundWorker()) {
                    worker.DoWork += (sender, e) => {
                        Thread.CurrentThread.CurrentUICulture = uiCulture;
                        var data = reportDataService.GetReportGeneratorData();

                        // templateFilePath and targetFileName are fields read here on the worker
                        // thread, holding what CreateFoldersAndFilePaths set just before the
                        // worker started.
                        var reportResult = reporter.Generate(templateFilePath, data);

                        //saving
                        if (reportResult.HasResult) {
                            // Only a save error sets e.Result; a successful save leaves it null,
                            // and so does a generation with neither result nor error, which then
                            // shows nothing.
                            var saveReportResult = reporter.Save(reportResult.Result, targetFileName);
                            if (saveReportResult.HasErrors) {
                                e.Result = saveReportResult.ErrorMessage;
                            }
                        }
                        else if (reportResult.HasErrors) {
                            e.Result = reportResult.ErrorMessage;
                        }
                    };

                    worker.RunWorkerCompleted += (sender, e) => {
                        waitService.DisableWaitState();

                        if (e.Error != null) {
                            // A NotSupportedException from generation or saving is shown as the
                            // PDF-export-not-supported message; every other exception gets the
                            // generic export error.
                            if (e.Error is NotSupportedException) {
                                messageBoxService.ShowError(ReportServiceResource.ExportToPdfNotSupported);
                            }
                            else {
                                messageBoxService.ShowError(ReportServiceResource.ErrorDuringExport);
                            }
                        }
                        else {
                            // Only a string result means an error, so the success case, where
                            // DoWork set nothing, shows no message.
                            string error = e.Result as string;

                            if (error != null) {
                                messageBoxService.ShowError(error);
                            }
                        }
                    };

                    waitService.EnableWaitState();

                    worker.RunWorkerAsync();
                }
            }
        }

        /// <summary>
        /// Sets the dialog filter, default extension and suggested file name. docx, doc, pdf and
        /// html get a single-entry filter; any other value, including rtf or null, gets the full
        /// list and is replaced by rtf, so "odt" suggests the default report name with .rtf.
        /// </summary>
        private void SetupSaveDialogProcessor(string defaultExtension) {
            if (defaultExtension == "docx") {
                saveFileService.Filter = string.Format("{0} (*.docx)|*.docx;", ReportServiceResource.Word2007Document);
            }
            else if (defaultExtension == "doc") {
                saveFileService.Filter = string.Format("{0} (*.doc)|*.doc;",ReportServiceResource.Word972003Document);
            }
            else if (defaultExtension == "pdf") {
                saveFileService.Filter = string.Format("{0} (*.pdf)|*.pdf;", ReportServiceResource.PdfFile);
            }
            else if (defaultExtension == "html") {
                saveFileService.Filter = string.Format("{0} (*.html)|*.html", ReportServiceResource.HtmlFilterName);
            }
            else {
                defaultExtension = "rtf";
                // Filter entries are description|pattern pairs joined by '|', listed in the order
                // of the format arguments below.
                saveFileService.Filter = string.Format(
                    "{0} (*.doc)|*.doc|{1} (*.docx)|*.docx;|{2} (*.rtf)|*.rtf|{3} (*.odt)|*.odt|{4} (*.pdf)|*.pdf|{5} (*.xps)|*.xps|{6} (*.txt)|*.txt|{7} (*.html)|*.html", 
                    ReportServiceResource.Word972003Document,
                    ReportServiceResource.Word2007Document,
                    ReportServiceResource.RTFDocument,
                    ReportServiceResource.ODTDocument,
                    ReportServiceResource.PdfFile,
                    ReportServiceResource.XPSDocument,
                    ReportServiceResource.FlatTextDocument,
                    ReportServiceResource.HtmlFilterName);
            }

            saveFileService.DefaultExtension = defaultExtension;
            saveFileService.FileName = string.Format("{0}.{1}", ReportServiceResource.DefaultReportName, defaultExtension);
        }
    }
}
