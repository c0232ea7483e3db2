/*
 * Runs the file-menu workflow for a project held in IUserSession.CurrentProject: new, open, save,
 * save as, close and exit, plus print, print preview and export through ReportService. The
 * constructor builds every command, and most CanExecute checks only test whether CurrentProject is
 * non-null; they are re-queried when the session reports a project change or a
 * RegistrationChangedEvent arrives. New, open and exit first go through TryCloseCurrentDocument,
 * which may prompt and save, and stop if it returns false. The project's
 * ProjectDataConnectionString holds its file path: opening sets it, and saving asks for one
 * through the "projectfile" dialog when it is empty. The window title and the shell's main view
 * visibility are kept in step with whether a project is loaded.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Xml;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Unity;
using Unity.Injection;
using Unity.Lifetime;
using Unity.Resolution;
using Valrozo.Infrastructure;
using Valrozo.Infrastructure.UI;
using Valrozo.ecDeclare.Model;
using Valrozo.ecDeclare.Reporting;

namespace Valrozo.ecDeclare.Infrastructure.UI {
    /// <summary>
    /// This class is responsible for interacting with file services
    /// and other controllers to create a new <see cref="Project"/>
    /// and assigning it to the <see cref="IUserSession.CurrentProject"/> property
    /// and other behaviours of file menu.
    /// </summary>
    public class ProjectController : IProjectController {
        #region Fields (8)

        /// <summary>
        /// Services needed only by single commands (repository, ReportService,
        /// RecentUsedFilesService) are resolved from here each time a command runs, so nothing
        /// beyond the container is held for them.
        /// </summary>
        private IUnityContainer container;
        /// <summary>
        /// Kept so that ExitCommandExecute can publish ApplicationClosingEvent; the constructor
        /// also uses it to subscribe to registration changes.
        /// </summary>
        private IEventAggregator eventAggregator;
        private IMessageBoxService messageBoxService;
        private IOpenFileService openFileService;
        private IRegionManager regionManager;
        private ISaveFileService saveFileService;
        /// <summary>
        /// Resolved once in the constructor; only its MainViewVisible flag is used, to show or hide
        /// the project view.
        /// </summary>
        private IShell shell;
        private IUserSession userSession;
        #endregion Fields

        #region Constructors (1)

        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectController"/> class.
        /// </summary>
        /// <param name="userSession">The user session.</param>
        /// <param name="regionManager">The region manager.</param>
        /// <param name="container">The container.</param>
        /// <param name="openFileService">The open file service.</param>
        /// <param name="saveFileService">The save file service.</param>
        /// <param name="messageBoxService">The message box service.</param>
        public ProjectController(IUserSession userSession, IRegionManager regionManager, IUnityContainer container,
            IOpenFileService openFileService, ISaveFileService saveFileService, IMessageBoxService messageBoxService) {
            // All six injected dependencies are required; a null one fails construction at once
            // instead of surfacing later inside a command handler.
            if (userSession == null) {
                throw new ArgumentNullException("userSession", "userSession is null.");
            }

            if (regionManager == null) {
                throw new ArgumentNullException("regionManager", "regionManager is null.");
            }

            if (container == null) {
                throw new ArgumentNullException("container", "container is null.");
            }

            if (openFileService == null) {
                throw new ArgumentNullException("openFileService", "openFileService is null.");
            }

            if (saveFileService == null) {
                throw new ArgumentNullException("saveFileService", "saveFileService is null.");
            }

            if (messageBoxService == null) {
                throw new ArgumentNullException("messageBoxService", "messageBoxService is null.");
            }

            this.userSession = userSession;
            this.regionManager = regionManager;
            this.container = container;
            this.saveFileService = saveFileService;
            this.openFileService = openFileService;
            this.messageBoxService = messageBoxService;

            // IShell and IEventAggregator are resolved rather than injected, so both must already
            // be registered in the container when this controller is first resolved.
            shell = this.container.Resolve<IShell>();

            eventAggregator = this.container.Resolve<IEventAggregator>();
            // The subscription's callback only refreshes the print and export commands; the event
            // arguments are not read.
            eventAggregator.GetEvent<RegistrationChangedEvent>()
                .Subscribe(RegistrationChanged);

            // Most commands' CanExecute reads CurrentProject, so each project change refreshes
            // all of them. Otherwise menu items stay enabled or disabled after a project is opened
            // or closed.
            this.userSession.CurrentProjectChanged += UserSession_CurrentProjectChanged;

            // OpenProjectCommand is always enabled; OpenProjectWithFileNameCommand gets no
            // CanExecute delegate of its own, and its Execute handler checks OpenProjectCommand's
            // instead.
            OpenProjectCommand = new DelegateCommand<EmptyCommandParameter>(
                OpenProjectCommandExecute, OpenProjectCommandCanExecute);
            OpenProjectWithFileNameCommand = new DelegateCommand<string>(OpenProjectWithFileNameCommandExecute);
            NewProjectCommand = new DelegateCommand<EmptyCommandParameter>(
                NewProjectCommandExecute, NewProjectCanExecute);
            SaveCurrentProjectCommand = new DelegateCommand<EmptyCommandParameter>(
                SaveCurrentProjectCommandExecute, SaveCurrentProjectCommandCanExecute);
            // Save As shares Save's CanExecute, so both are available exactly when a project is
            // loaded.
            SaveCurrentProjectAsCommand = new DelegateCommand<EmptyCommandParameter>(
                SaveCurrentProjectAsCommandExecute, SaveCurrentProjectCommandCanExecute);
            // Exit has no CanExecute delegate, so it is always enabled; whether the application
            // really closes is decided inside the handler.
            ExitCommand = new DelegateCommand<EmptyCommandParameter>(ExitCommandExecute);
            CloseCurrentProjectCommand = new DelegateCommand<EmptyCommandParameter>(
                CloseCurrentProjectCommandExecute, CloseCurrentProjectCommandCanExecute);

            PrintCommand = new DelegateCommand<EmptyCommandParameter>(
                PrintCommandOnExecute, PrintCommandOnCanExecute);
            PrintPreviewCommand = new DelegateCommand<EmptyCommandParameter>(
                PrintPreviewCommandOnExecute, PrintPreviewCommandOnCanExecute);
            ExportCommand = new DelegateCommand<EmptyCommandParameter>(
                ExportCommandOnExecute, ExportCommandOnCanExecute);
            // The parameter's FileExtension is passed on to ReportService to choose the exported
            // file type.
            ExportToWordProcessorCommand = new DelegateCommand<ExportCommandParameter>(
                ExportToWordProcessorCommandOnExecute, ExportToWordProcessorCommandOnCanExecute);
        }

        /// <summary>
        /// Forces bound controls to re-query the four report commands whenever the registration
        /// event fires.
        /// </summary>
        private void RegistrationChanged(CompositeEventArgs args) {
            PrintCommand.RaiseCanExecuteChanged();
            PrintPreviewCommand.RaiseCanExecuteChanged();
            ExportCommand.RaiseCanExecuteChanged();
            ExportToWordProcessorCommand.RaiseCanExecuteChanged();
        }
        #endregion Constructors

        #region Public Properties (11)

        /// <summary>
        /// Gets the close current project command.
        /// </summary>
        public DelegateCommand<EmptyCommandParameter> CloseCurrentProjectCommand { get; private set; }

        /// <summary>
        /// Gets the exit command.
        /// </summary>
        public DelegateCommand<EmptyCommandParameter> ExitCommand { get; private set; }

        /// <summary>
        /// Gets the export command.
        /// </summary>
        public DelegateCommand<EmptyCommandParameter> ExportCommand { get; private set; }

        /// <summary>
        /// Gets the export to word processor command.
        /// </summary>
        public DelegateCommand<ExportCommandParameter> ExportToWordProcessorCommand { get; private set; }

        /// <summary>
        /// Gets the new project command.
        /// </summary>
        public DelegateCommand<EmptyCommandParameter> NewProjectCommand { get; private set; }

        /// <summary>
        /// Gets the open project command.
        /// </summary>
        public DelegateCommand<EmptyCommandParameter> OpenProjectCommand { get; private set; }

        /// <summary>
        /// Gets the open project command.
        /// </summary>
        public DelegateCommand<string> OpenProjectWithFileNameCommand { get; private set; }

        /// <summary>
        /// Gets the print command.
        /// </summary>
        public DelegateCommand<EmptyCommandParameter> PrintCommand { get; private set; }

        /// <summary>
        /// Gets the print preview command.
        /// </summary>
        public DelegateCommand<EmptyCommandParameter> PrintPreviewCommand { get; private set; }

        /// <summary>
        /// Gets the save current project as command.
        /// </summary>
        public DelegateCommand<EmptyCommandParameter> SaveCurrentProjectAsCommand { get; private set; }

        /// <summary>
        /// Gets the save current project command.
        /// </summary>
        public DelegateCommand<EmptyCommandParameter> SaveCurrentProjectCommand { get; private set; }
        #endregion Public Properties

        #region Public Methods (1)

        /// <summary>
        /// Tries the close current document.
        /// </summary>
        public bool TryCloseCurrentDocument() {
            // With no project loaded there is nothing to save or confirm, so callers may go ahead
            // straight away.
            if (userSession.CurrentProject == null) {
                return true;
            }

            // Yes saves first, No discards, and Cancel keeps the project open. Cancel, or a save
            // that did not complete, returns false and stops the caller from opening, creating or exiting.
            CustomDialogResults result = messageBoxService.ShowYesNoCancel(
                    ProjectControllerResource.CloseDocumentConfirmationMessage,
                    CustomDialogIcons.Exclamation);
            // Yes calls SaveCurrentProject(false), which reuses the project's existing path or
            // asks for one if it has none.
            if (result == CustomDialogResults.Yes) {
                // A cancelled save dialog or a failed save keeps the project open.
                if (!SaveCurrentProject(false)) {
                    return false;
                }
            } else if (result == CustomDialogResults.Cancel) {
                return false;
            }

            // ------ Detach project
            SetCaption(null);
            userSession.CurrentProject = null;
            HideMainView();

            return true;
        }
        #endregion Public Methods

        #region Private Static Methods (2)

        private static bool NewProjectCanExecute(EmptyCommandParameter data) {
            return true;
        }

        /// <summary>
        /// Builds "ApplicationName | FileName" from the path without folder or extension, e.g. a
        /// path ending in Budget.ecd gives "ApplicationName | Budget"; a null or empty path, or one
        /// with no file name such as a folder path ending in a separator, leaves only the
        /// application name. Application.Current.MainWindow must exist when this runs.
        /// </summary>
        private static void SetCaption(string path) {
            string caption = ProjectControllerResource.ApplicationName;
            if (!string.IsNullOrEmpty(path)) {
                string fileName = System.IO.Path.GetFileNameWithoutExtension(path);
                if (!string.IsNullOrEmpty(fileName)) {
                    caption = string.Format("{0} | {1}", caption, fileName);
                }
            }

            Application.Current.MainWindow.Title = caption;
            
        }
        #endregion Private Static Methods

        #region Private Methods (25)

        private bool CloseCurrentProjectCommandCanExecute(EmptyCommandParameter arg) {
            return userSession.CurrentProject != null;
        }

        /// <summary>
        /// Rechecks CanExecute because Execute can be invoked directly; the close result is
        /// ignored, since a cancelled close simply leaves the project open.
        /// </summary>
        private void CloseCurrentProjectCommandExecute(EmptyCommandParameter obj) {
            if (CloseCurrentProjectCommand.CanExecute(obj)) {
                TryCloseCurrentDocument();
            }
        }

        /// <summary>
        /// If the user cancels the close prompt, or the save fails, the application keeps running
        /// and no closing event is published.
        /// </summary>
        private void ExitCommandExecute(EmptyCommandParameter dummyParameter) {
            bool result = TryCloseCurrentDocument();
            if (!result) {
                return;
            }
            
            // Subscribers are told about the closing only after the project is closed or
            // discarded, and before Shutdown is requested.
            eventAggregator.GetEvent<ApplicationClosingEvent>().Publish(CompositeEventArgs.Empty);
            Application.Current.Shutdown();
        }

        private bool ExportCommandOnCanExecute(EmptyCommandParameter args) {
            // Currently nothing can be exported if nothing is loaded (but maybe there exists other scenarios)
            return userSession.CurrentProject != null;
        }

        private void ExportCommandOnExecute(EmptyCommandParameter args) {
        }

        private bool ExportToWordProcessorCommandOnCanExecute(ExportCommandParameter args) {
            // Currently nothing can be exported if nothing is loaded (but maybe there exists other scenarios)
            return userSession.CurrentProject != null;
        }

        /// <summary>
        /// Rechecks CanExecute because Execute can be called without it, so nothing is exported
        /// when no project is loaded.
        /// </summary>
        private void ExportToWordProcessorCommandOnExecute(ExportCommandParameter args) {
            if (!ExportToWordProcessorCommandOnCanExecute(args)) {
                return;
            }

            // Check if the user has "registered" license key
            if (userSession.UserInfo.IsEvaluating) {
                // Evaluation users get an information message, and the export does not run; the
                // command itself stays enabled for them.
                messageBoxService.ShowInformation(ProjectControllerResource.ExportNotAvailableInEvaluationMode);
                return;
            }

            var reportService = container.Resolve<ReportService>();
            reportService.ReportToWordProcessor(args.FileExtension);
        }

        private void GiveErrorMessage(string message) {
            messageBoxService.ShowError(message);
        }

        /// <summary>
        /// Passes the file name and the reason as the first two arguments of the
        /// CannotOpenFileMessage format string.
        /// </summary>
        private void GiveOpenProjectErrorMessage(string fileName, string message) {
            GiveErrorMessage(string.Format(
                ProjectControllerResource.CannotOpenFileMessage, fileName, message));
        }

        private void HideMainView() {
            shell.MainViewVisible = false;
        }

        /// <summary>
        /// NewProjectCanExecute always returns true, so this guard never stops the command; the
        /// real gate is the close prompt below.
        /// </summary>
        private void NewProjectCommandExecute(EmptyCommandParameter data) {
            if (!NewProjectCommand.CanExecute(data)) {
                return;
            }

            if (userSession.CurrentProject != null) {
                var result = TryCloseCurrentDocument();
                if (!result) {
                    return;
                }
            }
            
            // The wait cursor is reset in finally, so it is cleared even if creating the project
            // or updating the view throws.
            Mouse.OverrideCursor = Cursors.Wait;
            try {
                // A new Project has no ProjectDataConnectionString yet, so its first Save behaves
                // like Save As and opens the file dialog.
                userSession.CurrentProject = new Project();
                
                SetCaption(ProjectControllerResource.TemporaryNameForNewFile);
                ShowMainview();
            } finally {
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// An empty path or a file that does not exist returns silently, with no message and no
        /// cursor change.
        /// </summary>
        private void OpenDocument(string projectFilePath) {
            if (string.IsNullOrEmpty(projectFilePath)) {
                return;
            }
            if (!File.Exists(projectFilePath)) {
                return;
            }

            Mouse.OverrideCursor = Cursors.Wait;
            try {
                try {
                    var repo = container.Resolve<IDeclarationRepository>();

                    // Check if can open
                    CanOpenResult canOpen = repo.CanOpenProject(projectFilePath);
                    // The repository decides whether the file can be opened; when it refuses, its
                    // Message is shown as the reason and the session stays without a project.
                    if (canOpen.CanOpen) {
                        // All checks are OK, then open the file
                        userSession.CurrentProject = new Project() {
                            ProjectDataConnectionString = projectFilePath
                        };
                        SetCaption(projectFilePath);

                        // ---- Store file in "four last worked with files" collection
                        var recentUsedFilesService = container.Resolve<RecentUsedFilesService>();
                        // Only files that passed the repository check are added to the recently
                        // used list.
                        recentUsedFilesService.AddItem(projectFilePath);
                        ShowMainview();
                    } else {
                        GiveOpenProjectErrorMessage(projectFilePath, canOpen.Message);
                    }
                } catch (XmlException) {
                    GiveOpenProjectErrorMessage(projectFilePath, ProjectControllerResource.FileContainsErrors);
                } catch (Exception) {
                    GiveOpenProjectErrorMessage(projectFilePath, ProjectControllerResource.InvalidFormatOrErrors);
                } 
            } finally {
                Mouse.OverrideCursor = null;
            }
        }

        private bool OpenProjectCommandCanExecute(EmptyCommandParameter dummyParameter) {
            return true;
        }

        private void OpenProjectCommandExecute(EmptyCommandParameter dummyParameter) {
            if (!OpenProjectCommand.CanExecute(dummyParameter)) {
                return;
            }

            // ---- Close current instance if it exists
            if (userSession.CurrentProject != null) {
                var result = TryCloseCurrentDocument();
                if (!result) {
                    return;
                }
            }

            // The folder is created first so that the start folder registered for the
            // "projectfile" dialog key exists when the dialog opens.
            if (!Directory.Exists(PathHelper.ProjectFolder)) {
                Directory.CreateDirectory(PathHelper.ProjectFolder);
            }
            var dialogResult = openFileService.ShowDialog(null, "projectfile");
            // ShowDialog returns a nullable bool; null is treated like Cancel, so only an explicit
            // true opens the chosen file.
            if(dialogResult ?? false) {
                OpenDocument(openFileService.FileName);
            }
        }

        /// <summary>
        /// Takes a path supplied by the caller and skips the file dialog. Because the current
        /// project is closed before OpenDocument checks the path, an empty or missing path leaves
        /// the user with no project loaded.
        /// </summary>
        private void OpenProjectWithFileNameCommandExecute(string path) {
            if (!OpenProjectCommand.CanExecute(EmptyCommandParameter.Empty)) {
                return;
            }

            // ---- Close current instance if it exists
            if (userSession.CurrentProject != null) {
                var result = TryCloseCurrentDocument();
                if (!result) {
                    return;
                }
            }
            OpenDocument(path);
        }

        private bool PrintCommandOnCanExecute(EmptyCommandParameter args) {
            // Currently nothing can be printed if nothing is loaded (but maybe there exists other scenarios)
            return userSession.CurrentProject != null;
        }

        private void PrintCommandOnExecute(EmptyCommandParameter args) {
            if (!PrintCommandOnCanExecute(args)) {
                return;
            }

            var reportService = container.Resolve<ReportService>();
            // Passes false here; PrintPreviewCommandOnExecute makes the same call with true.
            reportService.Print(false);
        }

        private bool PrintPreviewCommandOnCanExecute(EmptyCommandParameter args) {
            // Currently nothing can be printed if nothing is loaded (but maybe there exists other scenarios)
            return userSession.CurrentProject != null;
        }

        private void PrintPreviewCommandOnExecute(EmptyCommandParameter args) {
            if (!PrintPreviewCommandOnCanExecute(args)) {
                return;
            }

            var reportService = container.Resolve<ReportService>();
            reportService.Print(true);
        }

        /// <summary>
        /// Returns true only when the repository save succeeded; callers such as
        /// TryCloseCurrentDocument rely on false to stop closing. askAlwaysForFileName is true for
        /// Save As and forces the dialog even when a path is already set.
        /// </summary>
        private bool SaveCurrentProject(bool askAlwaysForFileName) {
            if (!SaveCurrentProjectCommand.CanExecute(EmptyCommandParameter.Empty)) {
                return false;
            }

            // Captured before the dialog can change the path, so a Save As to a new name can be
            // detected and the old file copied. Example: project at A.ecd saved as B.ecd makes
            // previousPath A.ecd and the new path B.ecd, so A.ecd's bytes are copied to B.ecd
            // before the repository saves.
            string previousPath = userSession.CurrentProject.ProjectDataConnectionString;
            if (string.IsNullOrEmpty(userSession.CurrentProject.ProjectDataConnectionString)
                || askAlwaysForFileName) {

                if (!Directory.Exists(PathHelper.ProjectFolder)) {
                    Directory.CreateDirectory(PathHelper.ProjectFolder);
                }

                var dialogResult = saveFileService.ShowDialog(null, "projectfile");
                if (dialogResult ?? false) {
                    userSession.CurrentProject.ProjectDataConnectionString = saveFileService.FileName;
                }
            }

            // If filename was not set (for example user press cancel in save file dialog)
            if (string.IsNullOrEmpty(userSession.CurrentProject.ProjectDataConnectionString)) {
                return false;
            }

            Mouse.OverrideCursor = Cursors.Wait;
            try {
                var repo = container.Resolve<IDeclarationRepository>();

                // Save As starts from a copy of the old file, so the images stored in it go along.
                if (File.Exists(previousPath) && previousPath != userSession.CurrentProject.ProjectDataConnectionString) {
                    File.WriteAllBytes(userSession.CurrentProject.ProjectDataConnectionString, File.ReadAllBytes(previousPath));
                }

                // The repository is resolved from the container and is given no path, so it saves
                // the declaration for the current session's project.
                repo.SaveDeclaration();

                SetCaption(userSession.CurrentProject.ProjectDataConnectionString);

                // ----- Add this successfully saved file to recently saved files
                var recentUsedFilesService = container.Resolve<RecentUsedFilesService>();
                recentUsedFilesService.AddItem(userSession.CurrentProject.ProjectDataConnectionString);
                return true;
            } catch {
                GiveErrorMessage(string.Format(
                    ProjectControllerResource.CannotSaveFileMessage,
                    userSession.CurrentProject.ProjectDataConnectionString));
                return false;
            } finally {
                Mouse.OverrideCursor = null;
            }
        }

        private void SaveCurrentProjectAsCommandExecute(EmptyCommandParameter dummyParameter) {
            SaveCurrentProject(true);
        }

        private bool SaveCurrentProjectCommandCanExecute(EmptyCommandParameter dummyParameter) {
            return userSession.CurrentProject != null;
        }

        private void SaveCurrentProjectCommandExecute(EmptyCommandParameter dummyParameter) {
            SaveCurrentProject(false);
        }

        private void ShowMainview() {
            shell.MainViewVisible = true;
        }

        /// <summary>
        /// Raises CanExecuteChanged on all eleven commands, including those whose CanExecute is
        /// always true, so every bound control re-queries after the project changes.
        /// </summary>
        private void UserSession_CurrentProjectChanged(object sender, CurrentProjectChangedEventArgs e) {
            SaveCurrentProjectCommand.RaiseCanExecuteChanged();
            SaveCurrentProjectAsCommand.RaiseCanExecuteChanged();
            OpenProjectCommand.RaiseCanExecuteChanged();
            OpenProjectWithFileNameCommand.RaiseCanExecuteChanged();
            NewProjectCommand.RaiseCanExecuteChanged();
            CloseCurrentProjectCommand.RaiseCanExecuteChanged();
            PrintCommand.RaiseCanExecuteChanged();
            PrintPreviewCommand.RaiseCanExecuteChanged();
            ExportCommand.RaiseCanExecuteChanged();
            ExportToWordProcessorCommand.RaiseCanExecuteChanged();
            ExitCommand.RaiseCanExecuteChanged();
        }
        #endregion Private Methods
    }
}
