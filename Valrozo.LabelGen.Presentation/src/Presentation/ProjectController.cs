using System;
using System.Linq;
using System.Windows;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Unity;
using Unity.Injection;
using Unity.Lifetime;
using Unity.Resolution;
using Microsoft.Practices.Prism.Commands;
using Valrozo.LabelGen.Infrastructure.UI;
using Valrozo.LabelGen.Model;
using Valrozo.LabelGen.Presentation.Source.Controllers;
using Valrozo.LabelGen.Infrastructure.Repositories;
using ImageEditor.Infrastructure;
using System.IO;
using System.Windows.Input;
using Valrozo.Infrastructure;

namespace Valrozo.LabelGen.Presentation
{
    /// <summary>
    /// Controls opening, crating, closing and saving of projects
    /// </summary>
    public class ProjectController : IProjectController        
    {
        /// <summary>
        /// container
        /// </summary>
        private IUnityContainer container;

        /// <summary>
        /// main view holding all other views
        /// </summary>
        private MainView mainview;

        /// <summary>
        /// region maanger
        /// </summary>
        private IRegionManager regionManager;

        /// <summary>
        /// repository for accessing label data
        /// </summary>
        private ILabelDataRepository repository;

        /// <summary>
        /// start view
        /// </summary>
        private StartView startView;

        /// <summary>
        /// current project
        /// </summary>
        private IUserSession userSession;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectController"/> class.
        /// </summary>
        /// <param name="eventAggregator">eventAggregator</param>
        /// <param name="repository">repository</param>
        /// <param name="userSession">userSession</param>
        /// <param name="regionManager">regionManager</param>
        /// <param name="container">container</param>
        /// <exception cref="System.ArgumentNullException"/>
        /// <exception cref="System.ArgumentNullException"/>
        /// <exception cref="System.ArgumentNullException"/>
        /// <exception cref="System.ArgumentNullException"/>
        /// <exception cref="System.ArgumentNullException"/>        
        public ProjectController(
            IEventAggregator eventAggregator,
            ILabelDataRepository repository,
            IUserSession userSession,
            IRegionManager regionManager,
            IUnityContainer container)
        {
            if (eventAggregator == null)
            {
                throw new ArgumentNullException("eventAggregator", "eventAggregator is null.");
            }

            if (container == null)
            {
                throw new ArgumentNullException("container", "container is null.");
            }

            if (regionManager == null)
            {
                throw new ArgumentNullException("regionManager", "regionManager is null.");
            }

            if (repository == null)
            {
                throw new ArgumentNullException("repository", "repository is null.");
            }

            if (userSession == null)
            {
                throw new ArgumentNullException("userSession", "userSession is null.");
            }

            this.regionManager = regionManager;
            this.container = container;
            this.repository = repository;
            this.userSession = userSession;

            // Subscribing here ties this controller to the session for its whole lifetime; every
            // later project swap goes through UserSession_CurrentProjectChanged, which moves the
            // DataChanged handler and refreshes command states.
            this.userSession.CurrentProjectChanged += UserSession_CurrentProjectChanged;

            this.OpenProjectCommand = new DelegateCommand<EmptyCommandParameter>(
                OpenProjectCommandExecute,
                OpenProjectCommandCanExecute);

            this.OpenProjectWithFileNameCommand = new DelegateCommand<string>(
                OpenProjectWithFileNameCommandExecute);

            this.NewProjectCommand = new DelegateCommand<string>(
                NewProjectCommandExecute,
                NewProjectCanExecute);

            this.ShowStartViewCommand = new DelegateCommand<EmptyCommandParameter>(
                ShowStartViewCommandExecute,
                ShowStartViewCommandCanExecute);

            this.SaveCurrentProjectCommand = new DelegateCommand<EmptyCommandParameter>(
                SaveCurrentProjectCommandExecute,
                SaveCurrentProjectCommandCanExecute);

            // Save As shares the Save predicate, so both are enabled only while a project with
            // non-null Data is open.
            this.SaveCurrentProjectAsCommand = new DelegateCommand<EmptyCommandParameter>(
                SaveCurrentProjectAsCommandExecute,
                SaveCurrentProjectCommandCanExecute);

            this.ExitCommand = new DelegateCommand<EmptyCommandParameter>(
                ExitCommandExecute);

            this.CloseCurrentProjectCommand = new DelegateCommand<EmptyCommandParameter>(
                CloseCurrentProjectCommandExecute,
                CloseCurrentProjectCommandCanExecute);
        }       

        /// <summary>
        /// Gets the close current project command.
        /// </summary>
        public DelegateCommand<EmptyCommandParameter> CloseCurrentProjectCommand { get; private set; }

        /// <summary>
        /// Gets the exit command.
        /// </summary>
        public DelegateCommand<EmptyCommandParameter> ExitCommand { get; private set; }

        /// <summary>
        /// Gets the new project command.
        /// </summary>
        public DelegateCommand<string> NewProjectCommand { get; private set; }

        /// <summary>
        /// Gets the open project command.
        /// </summary>
        public DelegateCommand<EmptyCommandParameter> OpenProjectCommand { get; private set; }

        /// <summary>
        /// Gets the open project by file name command.
        /// </summary>
        public DelegateCommand<string> OpenProjectWithFileNameCommand { get; private set; }

        /// <summary>
        /// Gets the save project as command.
        /// </summary>
        public DelegateCommand<EmptyCommandParameter> SaveCurrentProjectAsCommand { get; private set; }

        /// <summary>
        /// Gets the save current project command.
        /// </summary>
        public DelegateCommand<EmptyCommandParameter> SaveCurrentProjectCommand { get; private set; }

        /// <summary>
        /// Gets the show start view command.
        /// </summary>
        public DelegateCommand<EmptyCommandParameter> ShowStartViewCommand { get; private set; }

        /// <summary>
        /// Gives the error message.
        /// </summary>
        /// <param name="message">The message.</param>
        private static void GiveErrorMessage(string message)
        {
            MessageBox.Show(message, ControllersResource.MessageCaption, MessageBoxButton.OK, MessageBoxImage.Exclamation);
        }

        /// <summary>
        /// Gives the warning message.
        /// </summary>
        /// <param name="message">The message.</param>
        private static void GiveWarningMessage(string message)
        {
            MessageBox.Show(message, ControllersResource.WarningCaption, MessageBoxButton.OK, MessageBoxImage.Exclamation);
        }        

        /// <summary>
        /// determines if new project can be executed.
        /// </summary>
        /// <param name="labelType">The label type.</param>
        /// <returns>
        /// <c>true</c> if it can be executed; otherwise, <c>false</c>.
        /// </returns>
        private static bool NewProjectCanExecute(string labelType)
        {
            return true;
        }

        /// <summary>
        /// determines if open project can be executed.
        /// </summary>
        /// <param name="dummyParameter">dummyParameter</param>
        /// <returns>
        /// <c>true</c> if it can be executed; otherwise, <c>false</c>.
        /// </returns>
        private static bool OpenProjectCommandCanExecute(EmptyCommandParameter dummyParameter)
        {
            return true;
        }

        /// <summary>
        /// Sets the caption.
        /// </summary>
        /// <param name="path">The path.</param>
        private static void SetCaption(string path)
        {
            string caption = "LabelGen";
            if (!string.IsNullOrEmpty(path))
            {
                string fileName = Path.GetFileNameWithoutExtension(path);

                if (!string.IsNullOrEmpty(fileName))
                {
                    // For a path such as C:\labels\pump.lbl the title becomes "pump | LabelGen"; a
                    // null, empty or name-less path leaves plain "LabelGen".
                    caption = string.Format("{0} | {1}", fileName, caption);
                }
            }

            // This assumes Application.Current and its MainWindow already exist; calling it before
            // the main window is set would throw.
            System.Windows.Application.Current.MainWindow.Title = caption;
        }

        /// <summary>
        /// determines if show start view command can be executed.
        /// </summary>
        /// <param name="data">data</param>
        /// <returns>
        /// <c>true</c> if it can be executed; otherwise, <c>false</c>.
        /// </returns>
        private static bool ShowStartViewCommandCanExecute(EmptyCommandParameter data)
        {
            return true;
        }

        /// <summary>
        /// determines if close current project command can be executed.
        /// </summary>
        /// <param name="arg">arg</param>
        /// <returns>
        /// <c>true</c> if it can be executed; otherwise, <c>false</c>.
        /// </returns>
        private bool CloseCurrentProjectCommandCanExecute(EmptyCommandParameter arg)
        {
            return (this.userSession.CurrentProject != null);
        }

        /// <summary>
        /// closes current project command.
        /// </summary>
        /// <param name="obj">obj</param>
        private void CloseCurrentProjectCommandExecute(EmptyCommandParameter obj)
        {
            // The Execute methods re-check their own CanExecute because a command can also be
            // invoked directly, bypassing any bound control that would be disabled.
            if (!this.CloseCurrentProjectCommand.CanExecute(obj))
            {
                return;
            }

            bool closed = TryCloseCurrentDocument();
            if (!closed)
            {
                return;
            }

            // ShowStartViewCommand finds no current project after the close above, so it does not
            // prompt a second time.
            this.ShowStartViewCommand.Execute(obj);
        }

        /// <summary>
        /// does on data changed.
        /// </summary>
        private void DoOnDataChanged()
        {            
            // Every command's enabled state depends on the current project or its Data, so all of
            // them are re-queried whenever either changes.
            this.SaveCurrentProjectCommand.RaiseCanExecuteChanged();
            this.SaveCurrentProjectAsCommand.RaiseCanExecuteChanged();
            this.OpenProjectCommand.RaiseCanExecuteChanged();
            this.NewProjectCommand.RaiseCanExecuteChanged();
            this.ShowStartViewCommand.RaiseCanExecuteChanged();
            this.CloseCurrentProjectCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Ensures the main view is created.
        /// </summary>
        private void EnsureMainViewIsCreated()
        {
            if (this.mainview == null)
            {
                this.mainview = this.container.Resolve<MainView>();
            }
        }

        /// <summary>
        /// Ensures the start view is created.
        /// </summary>
        private void EnsureStartViewIsCreated()
        {
            if (this.startView == null)
            {
                this.startView = this.container.Resolve<StartView>();
            }
        }

        /// <summary>
        /// closes the application.
        /// </summary>
        /// <param name="dummyParameter">dummyParameter</param>
        private void ExitCommandExecute(EmptyCommandParameter dummyParameter)
        {
            bool closed = TryCloseCurrentDocument();
            if (!closed)
            {
                return;
            }

            // Shutdown runs only after the user has saved or discarded the open project; Cancel,
            // or a cancelled save dialog, keeps the application running.
            Application.Current.Shutdown();
        }

        /// <summary>
        /// Hides the main view.
        /// </summary>
        private void HideMainView()
        {
            // Deactivate is only called for a view the region actually holds, since the main view
            // may never have been created or added yet.
            if ((this.mainview != null) && (this.regionManager.Regions["MainRegion"].Views.Contains(this.mainview)))
            {
                this.regionManager.Regions["MainRegion"].Deactivate(this.mainview);
            }
        }

        /// <summary>
        /// New the project command execute.
        /// </summary>
        /// <param name="labelType">The label type.</param>
        private void NewProjectCommandExecute(string labelType)
        {
            if (!this.NewProjectCommand.CanExecute(labelType))
            {
                return;
            }

            // An existing project is closed first, with the usual save prompt; if the user
            // cancels, the new project is not created.
            if (this.userSession.CurrentProject != null)
            {
                bool closed = this.TryCloseCurrentDocument();
                if (!closed)
                {
                    return;
                }
            }

            Mouse.OverrideCursor = Cursors.Wait;
            try
            {
                // The layout selection view is shown before the project is assigned, so the view
                // is in place when the session change notifies listeners.
                this.ShowSelectLayoutView();
                this.userSession.CurrentProject = new Project(labelType);
                // The title is built from a resource text treated as a path, so only its part
                // without extension appears before "| LabelGen".
                SetCaption(ControllersResource.NewProjectWindowsTitle);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// New_s the project_ data changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void NewProject_DataChanged(object sender, EventArgs e)
        {
            this.DoOnDataChanged();
        }

        /// <summary>
        /// Opens the document.
        /// </summary>
        /// <param name="projectFilePath">The project file path.</param>
        private void OpenDocument(string projectFilePath)
        {
            // A missing or empty path is reported with a placeholder text instead of an empty
            // name, and nothing is loaded.
            if (string.IsNullOrEmpty(projectFilePath) || !File.Exists(projectFilePath))
            {
                GiveErrorMessage(string.Format(
                    ControllersResource.FileDoesNotExistFormatString,
                    string.IsNullOrEmpty(projectFilePath) ? ControllersResource.Empty : projectFilePath));
                return;
            }

            // The outer finally resets the cursor on every early return from the catch blocks
            // below as well.
            Mouse.OverrideCursor = Cursors.Wait;
            try
            {
                SafetyLabelData loadedLabelData = null;
                
                try
                {
                    loadedLabelData = repository.Load(projectFilePath);
                }
                catch (ReaderInvalidFileVersionException)
                {
                    GiveErrorMessage(string.Format(
                        ControllersResource.FileCreatedWithNewerVersionOfThisApplication,
                        projectFilePath));

                    return;
                }
                catch (ReaderDataException)
                {
                    GiveErrorMessage(string.Format(
                        ControllersResource.InvalidFileFormatMessage,
                        projectFilePath));

                    return;
                }
                catch (ZipperException)
                {
                    GiveErrorMessage(string.Format(
                        ControllersResource.InvalidFileFormatMessage,
                        projectFilePath));

                    return;
                }
                catch
                {
                    GiveErrorMessage(string.Format(
                        ControllersResource.FileCannotBeOpenedForUnknownReasons,
                        projectFilePath));

                    return;
                }

                Project project = new Project(loadedLabelData)
                {
                    FileName = projectFilePath
                };

                //// if something goes wrong while loading the layout,
                //// we better show the error message here, so we don't
                //// see this ugly layout image selection view followed
                //// the error message that the file cannot be opened.
                this.ShowLabelDesignView();
                // The title and recent-files list are updated only after the design view has been
                // shown without an exception, so a failing view leaves neither pointing at the
                // file.
                SetCaption(projectFilePath);

                RecentUsedFilesService recent = container.Resolve<RecentUsedFilesService>();
                recent.AddItem(projectFilePath);

                // The project is assigned last, so command states and DataChanged wiring switch
                // over only once the file has loaded and the view is up.
                this.userSession.CurrentProject = project;
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Opens the project command execute.
        /// </summary>
        /// <param name="dummyParameter">The dummy parameter.</param>
        private void OpenProjectCommandExecute(EmptyCommandParameter dummyParameter)
        {
            if (!this.OpenProjectCommand.CanExecute(dummyParameter))
            {
                return;
            }

            //// so we can open another project...
            if (this.userSession.CurrentProject != null)
            {
                bool closed = this.TryCloseCurrentDocument();
                if (!closed)
                {
                    return;
                }
            }

            string projectFilePath = FileDialogHelper.GetProjectOpenLocation();
            if (projectFilePath != null)
            {
                this.OpenDocument(projectFilePath);
            }
        }

        /// <summary>
        /// Opens the project with file name command execute.
        /// </summary>
        /// <param name="path">The path.</param>
        private void OpenProjectWithFileNameCommandExecute(string path)
        {
            // The open-project predicate is reused here because this command has no predicate of
            // its own.
            if (!this.OpenProjectCommand.CanExecute(EmptyCommandParameter.Empty))
            {
                return;
            }

            //// so we can open another project...
            if (this.userSession.CurrentProject != null)
            {
                bool closed = this.TryCloseCurrentDocument();
                if (!closed)
                {
                    return;
                }
            }

            this.OpenDocument(path);
        }

        /// <summary>
        /// Saves the project.
        /// </summary>
        /// <param name="askAlwaysForFileName">if set to <c>true</c> [ask always for file name].</param>
        /// <returns><c>true</c> if the project was saved; otherwise, <c>false</c>.</returns>
        private bool SaveCurrentProject(bool askAlwaysForFileName)
        {
            if (!this.SaveCurrentProjectCommand.CanExecute(EmptyCommandParameter.Empty))
            {
                return false;
            }

            // A file converted from an older format is never silently overwritten; the user is
            // warned and always asked for a location, even on plain Save.
            if (this.userSession.CurrentProject.Data.ConvertedFromOlderVersionOfLabelGen)
            {
                GiveWarningMessage(ControllersResource.ConvertionWarning);
                askAlwaysForFileName = true;
            }

            string fileName = this.userSession.CurrentProject.FileName;
            if (string.IsNullOrEmpty(this.userSession.CurrentProject.FileName) || askAlwaysForFileName)
            {
                // The current name is passed as the dialog's starting point; a cancelled dialog is
                // expected to leave fileName empty, which the next check treats as cancel.
                fileName = FileDialogHelper.GetProjectSaveLocation(fileName);
            }

            //// user canceled file save operation...
            if (string.IsNullOrEmpty(fileName))
            {
                // Returning false here makes TryCloseCurrentDocument abort the close as well, so
                // unsaved work is not discarded after a cancelled Save dialog.
                return false;
            }

            this.userSession.CurrentProject.FileName = fileName;

            Mouse.OverrideCursor = Cursors.Wait;
            try
            {
                // If Save throws, the exception propagates after the cursor is reset, and the
                // title and recent list keep their previous values.
                this.repository.Save(this.userSession.CurrentProject);
                SetCaption(this.userSession.CurrentProject.FileName);

                RecentUsedFilesService recent = container.Resolve<RecentUsedFilesService>();
                recent.AddItem(userSession.CurrentProject.FileName);

                return true;
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Saves the project as command execute.
        /// </summary>
        /// <param name="dummyParameter">The dummy parameter.</param>
        private void SaveCurrentProjectAsCommandExecute(EmptyCommandParameter dummyParameter)
        {
            this.SaveCurrentProject(true);
        }

        /// <summary>
        /// determines if save current project command can be executed.
        /// </summary>
        /// <param name="dummyParameter">dummyParameter</param>
        /// <returns>
        /// <c>true</c> if it can be executed; otherwise, <c>false</c>.
        /// </returns>
        private bool SaveCurrentProjectCommandCanExecute(EmptyCommandParameter dummyParameter)
        {
            return
                (this.userSession.CurrentProject != null) &&
                (this.userSession.CurrentProject.Data != null);
        }

        /// <summary>
        /// Saves the current project command execute.
        /// </summary>
        /// <param name="dummyParameter">The dummy parameter.</param>
        private void SaveCurrentProjectCommandExecute(EmptyCommandParameter dummyParameter)
        {
            this.SaveCurrentProject(false);
        }

        /// <summary>
        /// Shows the label design view.
        /// </summary>
        private void ShowLabelDesignView()
        {
            this.ShowMainview();
            // The main view's DataContext is expected to be a MainViewModel; if it is not, the
            // cast yields null and the next call throws.
            MainViewModel mainViewModel = this.mainview.DataContext as MainViewModel;
            
            //// Prism will raise an exception if view is already there...
            mainViewModel.NavigateToView(typeof(LabelDesignView));
        }

        /// <summary>
        /// shows main view.
        /// </summary>
        private void ShowMainview()
        {
            this.EnsureMainViewIsCreated();

            // The view is added only once per region, because adding the same view twice makes the
            // region throw; after that it is just reactivated.
            if (!this.regionManager.Regions["MainRegion"].Views.Contains(this.mainview))
            {
                this.regionManager.Regions["MainRegion"].Add(this.mainview);
            }

            this.regionManager.Regions["MainRegion"].Activate(this.mainview);
        }

        /// <summary>
        /// shows select layout view.
        /// </summary>
        private void ShowSelectLayoutView()
        {
            this.ShowMainview();
            MainViewModel mainViewModel = this.mainview.DataContext as MainViewModel;

            //// Prism will raise an exception if view is already there...
            mainViewModel.NavigateToView(typeof(LabelLayoutSelectionView));
        }

        /// <summary>
        /// shows start view.
        /// </summary>
        private void ShowStartview()
        {
            this.EnsureStartViewIsCreated();
            // A newly added start view is not explicitly activated; activation is left to the
            // region's default behaviour when a view is added.
            if (!this.regionManager.Regions["MainRegion"].Views.Contains(this.startView))
            {
                this.regionManager.Regions["MainRegion"].Add(this.startView);
            }
            else
            {
                this.regionManager.Regions["MainRegion"].Activate(this.startView);
            }
        }

        /// <summary>
        /// shows start view command execute.
        /// </summary>
        /// <param name="data">data</param>
        private void ShowStartViewCommandExecute(EmptyCommandParameter data)
        {
            if (!this.ShowStartViewCommand.CanExecute(data))
            {
                return;
            }

            if (this.userSession.CurrentProject != null)
            {
                bool closed = this.TryCloseCurrentDocument();
                if (!closed)
                {
                    return;
                }
            }

            Mouse.OverrideCursor = Cursors.Wait;
            try
            {
                this.ShowStartview();

                //// give default title... no filename is selected.
                SetCaption(null);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// try to close current document.
        /// </summary>
        /// <returns><c>true</c> if document is closed or there is no open document; otherwise <c>false</c>.</returns>
        private bool TryCloseCurrentDocument()
        {
            if (this.userSession.CurrentProject == null)
            {
                return true;
            }

            // The save prompt appears only when the project has Data; a project without Data is
            // dropped with no question.
            if (this.userSession.CurrentProject.Data != null)
            {
                // Yes is the default button. Yes saves first and closes only if the save
                // completes, No discards changes, and Cancel keeps the project open.
                MessageBoxResult messageBoxResult = MessageBox.Show(
                    ControllersResource.SaveChangesMessage,
                    ControllersResource.SaveCaption,
                    MessageBoxButton.YesNoCancel,
                    MessageBoxImage.Question,
                    MessageBoxResult.Yes);

                if (messageBoxResult == MessageBoxResult.Yes)
                {
                    bool saved = this.SaveCurrentProject(false);
                    if (!saved)
                    {
                        return false;
                    }
                }
                else if (messageBoxResult == MessageBoxResult.Cancel)
                {
                    return false;
                }
            }

            // Clearing the project raises CurrentProjectChanged, which detaches DataChanged and
            // disables the commands that need a project.
            this.userSession.CurrentProject = null;
            SetCaption(null);
            this.HideMainView();

            return true;
        }

        /// <summary>
        ///  UserSessions the_ current project changed.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void UserSession_CurrentProjectChanged(object sender, CurrentProjectChangedEventArgs e)
        {
            // The handler moves from the old project to the new one, so a closed project neither
            // keeps the controller subscribed nor keeps firing updates.
            if (e.OldProject != null)
            {
                e.OldProject.DataChanged -= this.NewProject_DataChanged;
            }

            if (e.NewProject != null)
            {
                e.NewProject.DataChanged += this.NewProject_DataChanged;
            }

            this.DoOnDataChanged();
        }
    }
}
