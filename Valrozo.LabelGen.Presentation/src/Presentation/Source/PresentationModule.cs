/*
 * Wires the label generator's presentation layer into a Unity container and a Prism region
 * manager. The constructor registers services as container singletons and sets up the file and
 * clipboard image output views, then resolves the sentences form early. Initialize registers views
 * with named regions, adds File and Help menu items through factory callbacks, binds main window
 * shortcuts and opens the first view. Menus and key bindings resolve commands from the singleton
 * controllers, so both reach the same command objects. The recent files submenu is kept and
 * refilled on each change the recent files service reports.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Valrozo.Infrastructure;
using Valrozo.LabelGen.Infrastructure;
using Valrozo.LabelGen.Infrastructure.Repositories;
using Valrozo.LabelGen.Model;
using Valrozo.LabelGen.Infrastructure.UI;
using Valrozo.Infrastructure.UI.Wpf;
using Valrozo.LabelGen.Presentation.Printing;
using Valrozo.LabelGen.Presentation.Source;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Regions;
using Unity;
using Unity.Injection;
using Unity.Lifetime;
using Unity.Resolution;

namespace Valrozo.LabelGen.Presentation.Source
{
    /// <summary>
    /// Constructed with the Unity container and the Prism region manager, both required; a null for
    /// either throws ArgumentNullException before any registration happens.
    /// </summary>
    public class PresentationModule : IModule
    {
        private readonly IUnityContainer container;
        private readonly IRegionManager regionManager;
        private ICommand openRecentUsedFileCommand;
        /// <summary>
        /// Parent of the recent files submenu; null until CreateRecentOpenMenuItem runs as the File
        /// menu region is filled, after which SetRecentUsedFileMenuItems refills this same object
        /// in place.
        /// </summary>
        private MenuItem recentMenu;
        /// <summary>
        /// Set by LinkOpenRecentUsedFileCommand; its RecentUsedFiles list is read for every build
        /// and its PropertyChanged event drives the rebuilds.
        /// </summary>
        private RecentUsedFilesService recentUsedFilesService;

        public PresentationModule(IUnityContainer container, IRegionManager regionManager)
        {
            if (container == null)
            {
                throw new ArgumentNullException("container", "container is null.");
            }

            if (regionManager == null)
            {
                throw new ArgumentNullException("regionManager", "regionManager is null.");
            }

            this.regionManager = regionManager;
            this.container = container;

            // Registration runs first so the preload resolve, and every resolve done later in
            // Initialize, finds these interface mappings; both happen at construction, before
            // Initialize.
            SetupViewsAndServices(container);
            PreloadSentenceForm(container);
        }

        public void Initialize()
        {
            // Order matters: views and menus are registered before OpenNewProjectView runs the
            // start or open commands, and CreateShortcuts needs Application.Current.MainWindow to
            // be assigned already.
            RegisterViews();
            CreateAndRegisterMenuItems();
            CreateShortcuts();
            OpenNewProjectView();
        }

        /// <summary>
        /// Stores the command and service, subscribes to the service's change events and returns a
        /// newly built submenu. Later rebuilds go to the recentMenu field, so a caller must store
        /// the returned item there, as CreateRecentOpenMenuItem does, for it to stay current.
        /// </summary>
        public MenuItem LinkOpenRecentUsedFileCommand(ICommand command, RecentUsedFilesService recentUsedFilesService)
        {
            if (command == null)
            {
                throw new ArgumentNullException("command", "command is null.");
            }

            if (recentUsedFilesService == null)
            {
                throw new ArgumentNullException("recentUsedFilesService", "recentUsedFilesService is null.");
            }

            openRecentUsedFileCommand = command;
            this.recentUsedFilesService = recentUsedFilesService;
            this.recentUsedFilesService.PropertyChanged += RecentUsedFilesService_PropertyChanged;
            return CreateRecentUsedFileMenuItems();
        }

        /// <summary>
        /// Loads a PNG from the assembly's embedded resources by prefixing the namespace path, so
        /// "openfile.png" becomes "Valrozo.LabelGen.Presentation.Source.openfile.png", and wraps
        /// the first decoded frame in a new Image. A fresh Image per call is needed because a WPF
        /// element can have only one parent, so menu items cannot share one icon element.
        /// </summary>
        private static Image GetIcon(string name)
        {
            return new Image
                {
                    Source =
                        new PngBitmapDecoder(
                            Assembly.GetExecutingAssembly().GetManifestResourceStream(
                                string.Format("Valrozo.LabelGen.Presentation.Source.{0}", name)),
                            BitmapCreateOptions.PreservePixelFormat,
                            BitmapCacheOption.Default).Frames[0]
                };
        }

        private static void PreloadSentenceForm(IUnityContainer container)
        {
            // To avoid initial lag when user will open sentence form we pre-load it during application starting up.
            container.Resolve<SentencesForm>();
        }
        
        /// <summary>
        /// ContainerControlledLifetimeManager makes each of these registrations a single shared
        /// instance per container, which is why repeated Resolve&lt;IProjectController&gt;() calls
        /// in this class all get the same controller and commands.
        /// </summary>
        private static void SetupViewsAndServices(IUnityContainer container)
        {
            container.RegisterType<ILabelBuilder, Presentation.LabelBuilder>(new ContainerControlledLifetimeManager());
            container.RegisterType<ILayoutEngine, LayoutEngine>(new ContainerControlledLifetimeManager());
            container.RegisterType<ILabelCanvasService, LabelCanvasService>(new ContainerControlledLifetimeManager());
            container.RegisterType<IPreviewCreationService, PreviewCreationService>(new ContainerControlledLifetimeManager());
            // PrintService is registered as a concrete type with no interface, still as a single
            // shared instance.
            container.RegisterType<PrintService>(new ContainerControlledLifetimeManager());
            container.RegisterType<IImageCreationService, ImageCreationService>(new ContainerControlledLifetimeManager());
            container.RegisterType<IProjectController, ProjectController>(new ContainerControlledLifetimeManager());
            container.RegisterType<IApplicationController, ApplicationController>(new ContainerControlledLifetimeManager());

            // Named registrations give two configurations of one type: the view model gets
            // OutputMode injected as a property, and the view registration is given a view model
            // resolved right now. Because that resolve happens here, every later resolve of the
            // named view receives that same view model instance, and the view model's named
            // registration must come before it.
            container.RegisterType<ImageOutputViewModel>("file", new InjectionProperty("OutputMode", ImageOutputMode.File));
            container.RegisterType<ImageOutputView>(
                "file", new InjectionConstructor(container.Resolve<ImageOutputViewModel>("file")));

            container.RegisterType<ImageOutputViewModel>(
                "clipboard", new InjectionProperty("OutputMode", ImageOutputMode.Clipboard));
            container.RegisterType<ImageOutputView>(
                "clipboard", new InjectionConstructor(container.Resolve<ImageOutputViewModel>("clipboard")));

            container.RegisterType<MainView>();
            // Type.Name gives the simple name without namespace, here "LabelLayoutSelectionView",
            // which is injected into the FirstViewTypeName property.
            container.RegisterType<MainViewModel>(new InjectionProperty("FirstViewTypeName", typeof(LabelLayoutSelectionView).Name));
            container.RegisterType<StartView>();

            container.RegisterType<About>();
        }

        /// <summary>
        /// Passing method groups as delegates defers each item's creation and controller resolve
        /// until Prism fills the named region, rather than doing them here.
        /// </summary>
        private void CreateAndRegisterMenuItems()
        {
            regionManager.RegisterViewWithRegion("FileMenuRegion", CreateNewProjectMenuItem);
            regionManager.RegisterViewWithRegion("FileMenuRegion", CreateOpenMenuItem);
            regionManager.RegisterViewWithRegion("FileMenuRegion", CreateRecentOpenMenuItem);
            regionManager.RegisterViewWithRegion("FileMenuRegion", CreateSaveMenuItem);
            regionManager.RegisterViewWithRegion("FileMenuRegion", CreateSaveAsMenuItem);
            regionManager.RegisterViewWithRegion("FileMenuRegion", CreateCloseProjectMenuItem);
            regionManager.RegisterViewWithRegion("FileMenuRegion", CreateExitMenuItem);

            regionManager.RegisterViewWithRegion("HelpMenuRegion", CreateHelpMenuItem);
            regionManager.RegisterViewWithRegion("HelpMenuRegion", CreateShowRegistrationFormMenuItem);
            regionManager.RegisterViewWithRegion("HelpMenuRegion", CreateShowAboutMenuItem);
            regionManager.RegisterViewWithRegion("HelpMenuRegion", CreateShowEULAMenuItem);
        }

        /// <summary>
        /// InputGestureText only displays the shortcut text; the key itself works through the
        /// matching KeyBinding added in CreateShortcuts, so both must be changed together.
        /// </summary>
        private object CreateCloseProjectMenuItem()
        {
            return new MenuItem
                {
                    Header = PresentationModuleResource.ProjectExitMenuItem,
                    InputGestureText = "F4",
                    Command = container.Resolve<IProjectController>().CloseCurrentProjectCommand,
                    CommandParameter = EmptyCommandParameter.Empty
                };
        }

        private object CreateExitMenuItem()
        {
            return new MenuItem
                {
                    Header = PresentationModuleResource.ExitMenuItem,
                    InputGestureText = "Alt + F4",
                    Command = container.Resolve<IProjectController>().ExitCommand,
                    CommandParameter = EmptyCommandParameter.Empty
                };
        }

        private object CreateHelpMenuItem()
        {
            return new MenuItem
                {
                    Header = PresentationModuleResource.HelpMenuItem,
                    InputGestureText = "F1",
                    Command = container.Resolve<IApplicationController>().ShowHelpCommand,
                    CommandParameter = EmptyCommandParameter.Empty
                };
        }

        /// <summary>
        /// The parent item has no command and only groups its children; the three children share
        /// NewProjectCommand and differ only in the label type constant passed as CommandParameter.
        /// </summary>
        private object CreateNewProjectMenuItem()
        {
            var newMenu = new MenuItem
                {
                    Header = PresentationModuleResource.NewMenuItem,
                    Icon = GetIcon("newfile.png")
                };

            newMenu.Items.Add(new MenuItem
                {
                    Header = PresentationModuleResource.NewSafetyLabel,
                    Command = container.Resolve<IProjectController>().NewProjectCommand,
                    CommandParameter = LabelTypesConstants.SafetyLabel,
                    Icon = GetIcon("newfile.png")
                });

            newMenu.Items.Add(new MenuItem
                {
                    Header = PresentationModuleResource.NewCLPLabel,
                    Command = container.Resolve<IProjectController>().NewProjectCommand,
                    CommandParameter = LabelTypesConstants.ClpLabel,
                    Icon = GetIcon("newfile.png")
                });

            newMenu.Items.Add(new MenuItem
                {
                    Header = PresentationModuleResource.NewPictogramLabel,
                    Command = container.Resolve<IProjectController>().NewProjectCommand,
                    CommandParameter = LabelTypesConstants.PictogramLabel,
                    Icon = GetIcon("newfile.png")
                });

            return newMenu;
        }

        private object CreateOpenMenuItem()
        {
            return new MenuItem
                {
                    Header = PresentationModuleResource.OpenMenuItem,
                    InputGestureText = "CTRL + O",
                    Command = container.Resolve<IProjectController>().OpenProjectCommand,
                    CommandParameter = EmptyCommandParameter.Empty,
                    Icon = GetIcon("openfile.png")
                };
        }

        /// <summary>
        /// The menu is kept in a field so the change handler can rebuild its items later.
        /// </summary>
        private object CreateRecentOpenMenuItem()
        {
            // Both resolves return container singletons, so the submenu's command and the service
            // are the same ones used everywhere else in this class.
            recentMenu = LinkOpenRecentUsedFileCommand(
                container.Resolve<IProjectController>().OpenProjectWithFileNameCommand, 
                container.Resolve<RecentUsedFilesService>());
            return recentMenu;
        }

        /// <summary>
        /// Builds a new parent item with one child per recent file, showing FileName and passing
        /// FilePath to OpenProjectWithFileNameCommand; an empty list yields a submenu with no
        /// children.
        /// </summary>
        private MenuItem CreateRecentUsedFileMenuItems()
        {
            var recent = new MenuItem
                {
                    Header = PresentationModuleResource.RecentUsedLabel,
                    Icon = GetIcon("openfile.png")
                };

            foreach (var recentUsedFile in recentUsedFilesService.RecentUsedFiles)
            {
                recent.Items.Add(new MenuItem
                    {
                        Header = recentUsedFile.FileName,
                        Command = container.Resolve<IProjectController>().OpenProjectWithFileNameCommand,
                        CommandParameter = recentUsedFile.FilePath,
                        Icon = GetIcon("notebook.png")
                    });
            }

            return recent;
        }

        private object CreateSaveAsMenuItem()
        {
            return new MenuItem
                {
                    Header = PresentationModuleResource.SaveAsMenuItem,
                    Command = container.Resolve<IProjectController>().SaveCurrentProjectAsCommand,
                    CommandParameter = EmptyCommandParameter.Empty
                };
        }

        private object CreateSaveMenuItem()
        {
            return new MenuItem
                {
                    Header = PresentationModuleResource.SaveMenuItem,
                    InputGestureText = "CTRL + S",
                    Command = container.Resolve<IProjectController>().SaveCurrentProjectCommand,
                    CommandParameter = EmptyCommandParameter.Empty,
                    Icon = GetIcon("savefile.png")
                };
        }

        /// <summary>
        /// Bindings sit on the main window, so they fire for key presses routed through that
        /// window. Except for Ctrl+N, none sets a CommandParameter, so these commands receive null
        /// from a key press but EmptyCommandParameter.Empty from the menu items.
        /// </summary>
        private void CreateShortcuts()
        {
            UIElement element = Application.Current.MainWindow;
            element.InputBindings.Add(
                new KeyBinding(
                container.Resolve<IProjectController>().OpenProjectCommand,
                Key.O,
                ModifierKeys.Control));

            element.InputBindings.Add(
                new KeyBinding(
                container.Resolve<IProjectController>().CloseCurrentProjectCommand,
                Key.F4,
                ModifierKeys.None));

            // Exit uses the same F4 key as the close binding above, told apart only by the Alt
            // modifier.
            element.InputBindings.Add(
                new KeyBinding(
                container.Resolve<IProjectController>().ExitCommand,
                Key.F4,
                ModifierKeys.Alt));

            // Ctrl+N creates a safety label, the first entry of the New menu.
            element.InputBindings.Add(
                new KeyBinding(
                container.Resolve<IProjectController>().NewProjectCommand,
                Key.N,
                ModifierKeys.Control) { CommandParameter = LabelTypesConstants.SafetyLabel });

            element.InputBindings.Add(
                new KeyBinding(
                container.Resolve<IProjectController>().SaveCurrentProjectCommand,
                Key.S,
                ModifierKeys.Control));

            element.InputBindings.Add(
                new KeyBinding(
                container.Resolve<IApplicationController>().ShowHelpCommand,
                Key.F1,
                ModifierKeys.None));
        }

        private object CreateShowAboutMenuItem()
        {
            return new MenuItem
                {
                    Header = PresentationModuleResource.OverLabelgenMenuItem,
                    Command = container.Resolve<IApplicationController>().ShowAboutWindowCommand,
                    CommandParameter = EmptyCommandParameter.Empty
                };
        }

        private object CreateShowEULAMenuItem()
        {
            return new MenuItem
            {
                Header = PresentationModuleResource.EULA,
                Command = container.Resolve<IApplicationController>().ShowEULACommand,
                CommandParameter = EmptyCommandParameter.Empty
            };
        }

        private object CreateShowRegistrationFormMenuItem()
        {
            return new MenuItem
                {
                    Header = PresentationModuleResource.RegistrationMenuItem,
                    Command = container.Resolve<IApplicationController>().ShowRegistrationFormCommand,
                    CommandParameter = EmptyCommandParameter.Empty
                };
        }

        private void OpenNewProjectView()
        {
            var parser = container.Resolve<ICommandLineArgumentsParser>();
            // With a Count of zero or less the start view is shown; otherwise the command line
            // arguments are processed.
            if (parser.Count <= 0)
            {
                // Start ordinary.
                container.Resolve<IProjectController>().ShowStartViewCommand.Execute(EmptyCommandParameter.Empty);
            }
            else
            {
                // Start with command line parameters.
                var command = container.Resolve<IProjectController>().OpenProjectWithFileNameCommand;
                // The processor receives the open command's Execute as its callback, so it decides
                // which values are passed on to OpenProjectWithFileNameCommand.
                var processor = new CommandLineArgumentsProcessor(parser, command.Execute);
                // Invalid arguments are shown, then the start view opens instead of a blank window.
                processor.CommandLineError += (sender, e) =>
                {
                    MessageBox.Show(e.ErrorMessage, Controllers.ControllersResource.ErrorCaption, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    container.Resolve<IProjectController>().ShowStartViewCommand.Execute(EmptyCommandParameter.Empty);
                };
                // The error handler is attached before this call so errors raised while processing
                // are shown.
                processor.ExecuteCommandLineCommands();
            }

            // The licence check runs after the first view or files are opened. Any result other
            // than Continue, including an unknown one, runs the exit command and ends the program,
            // even when the user cancels the exit's save prompt.
            var manager = container.Resolve<LicenseManager>();
            switch (manager.CheckLicense(container.Resolve<IUserSession>()))
            {
                case CheckLicenseResult.Continue:
                    break;
                case CheckLicenseResult.Stop:
                default:
                    container.Resolve<IProjectController>().ExitCommand.Execute(EmptyCommandParameter.Empty);
                    // A project kept by a cancelled prompt is dropped, so the shell's closing
                    // handler does not ask to save it a second time during the shutdown.
                    container.Resolve<IUserSession>().CurrentProject = null;
                    Application.Current.Shutdown();
                    break;
            }
        }

        /// <summary>
        /// Filters on the literal property name "RecentUsedFiles"; other property changes are
        /// ignored, and renaming that property on the service would stop the submenu refreshing.
        /// </summary>
        private void RecentUsedFilesService_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "RecentUsedFiles")
            {
                SetRecentUsedFileMenuItems();
            }
        }

        /// <summary>
        /// Registering by type lets Prism resolve each view through the container, so constructor
        /// arguments such as LabelPreviewView's view model are injected. Several editors share
        /// PartEditorRegion and three views share MainviewWorkspaceRegion; a view is only created
        /// once a region with that exact name exists.
        /// </summary>
        private void RegisterViews()
        {
            regionManager.RegisterViewWithRegion("MainviewWorkspaceRegion", typeof(LabelLayoutSelectionView));
            regionManager.RegisterViewWithRegion("MainviewWorkspaceRegion", typeof(LabelDesignView));
            regionManager.RegisterViewWithRegion("MainviewWorkspaceRegion", typeof(LabelOutputView));
            regionManager.RegisterViewWithRegion("LabelPreviewRegion", typeof(LabelPreviewView));
            regionManager.RegisterViewWithRegion("PartsEditorRegion", typeof(PartsEditView));

            //// Hazard editors
            regionManager.RegisterViewWithRegion("PartEditorRegion", typeof(HazardSeverityLevelEditView));
            regionManager.RegisterViewWithRegion("PartEditorRegion", typeof(SafetySignSelectionView));
            regionManager.RegisterViewWithRegion("PartEditorRegion", typeof(WordMessageEditView));
            regionManager.RegisterViewWithRegion("PartEditorRegion", typeof(ClpMessageEditView));
            regionManager.RegisterViewWithRegion("PartEditorRegion", typeof(PictogramLabelPropertiesView));

            //// Product Identification editors
            regionManager.RegisterViewWithRegion("PartEditorRegion", typeof(SupplierEditor));
            regionManager.RegisterViewWithRegion("PartEditorRegion", typeof(NominalQuantityEditor));
            regionManager.RegisterViewWithRegion("PartEditorRegion", typeof(ProductIdentifiersEditor));

            //// Label property editors
            regionManager.RegisterViewWithRegion("PartEditorRegion", typeof(ClpLabelProperties));
            regionManager.RegisterViewWithRegion("PartEditorRegion", typeof(SafetyLabelPropertiesView));

            //// Start windows (New label and Open recent)
            regionManager.RegisterViewWithRegion("StartRegion", typeof(NewLabelView));
            regionManager.RegisterViewWithRegion("StartRegion", typeof(OpenResentView));
        }

        /// <summary>
        /// Requires recentMenu to be set, so CreateRecentOpenMenuItem must have run before the
        /// first change notification arrives.
        /// </summary>
        private void SetRecentUsedFileMenuItems()
        {
            // Removes from the last index down so the remaining indexes stay valid during removal;
            // the same MenuItem already placed in the File menu is refilled, so the visible
            // submenu updates without being replaced.
            for (int i = recentMenu.Items.Count - 1; i > -1; i--)
            {
                recentMenu.Items.RemoveAt(i);
            }

            foreach (var recentUsedFile in recentUsedFilesService.RecentUsedFiles)
            {
                recentMenu.Items.Add(new MenuItem
                    {
                        Header = recentUsedFile.FileName,
                        Command = container.Resolve<IProjectController>().OpenProjectWithFileNameCommand,
                        CommandParameter = recentUsedFile.FilePath,
                        Icon = GetIcon("notebook.png")
                    });
            }
        }
    }
}
