/*
 * Prism module that sets up the main shell's views, menus and startup behaviour. The constructor
 * stores the container and region manager and at once registers the menu manager and several
 * windows in Unity, so those registrations exist before Initialize resolves them. Initialize
 * attaches views to named regions and links menu entries to commands of the project and
 * application controllers. It then opens any files given on the command line and checks the
 * license. A failed check exits and shuts the application down; a passed one shows the disclaimer
 * unless the user has hidden it.
 */
using System;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Unity;
using Unity.Injection;
using Unity.Lifetime;
using Unity.Resolution;
using Valrozo.ecDeclare.Core.Wpf;
using Valrozo.ecDeclare.Infrastructure;
using Valrozo.ecDeclare.Infrastructure.UI;
using Valrozo.ecDeclare.Infrastructure.UI.Wpf;
using Valrozo.Infrastructure;
using Valrozo.Infrastructure.UI;
using Valrozo.Infrastructure.UI.Wpf;

namespace Valrozo.ecDeclare.Core.Wpf
{
    /// <summary>
    /// Represents the core module. This modul is responsible for initializing
    /// some important parts of the UI.
    /// </summary>
    public class CoreModule: IModule
    {
        //*** Variables ***
        private readonly IUnityContainer container;
        private readonly IRegionManager regionManager;

        //*** Constructor ***
        /// <summary>
        /// Initializes a new instance of the <see cref="CoreModule"/> class.
        /// </summary>
        /// <param name="container">The unity container.</param>
        /// <param name="regionManager">The prism region manager.</param>
        /// <exception cref="ArgumentNullException">container or regionManager is null.</exception>
        public CoreModule(IUnityContainer container, IRegionManager regionManager)
        {
            // Both arguments are checked before any field is set or any registration runs, so a
            // null argument leaves the container unchanged.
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

            // register services and types at the unity container
            RegisterServices(container);
        }

        #region IModule-Members

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        public void Initialize()
        {
            // register views at the prism region manager
            RegisterViews();

            // create menu items and register them to the menu manager
            CreateAndRegisterMenuItems();

            // process console line parameters
            ICommandLineArgumentsParser commandLineArgumentsParser = this.container.Resolve<ICommandLineArgumentsParser>();
            // The project controller and processor are only created when there are arguments; with
            // none, no file is opened and no command-line error can be shown.
            if (commandLineArgumentsParser.Count > 0)
            {
                DelegateCommand<string> openProjectWithFileNameCommand = this.container.Resolve<IProjectController>().OpenProjectWithFileNameCommand;                
                // The processor gets the command's Execute method as a delegate, so each file name
                // it finds opens through OpenProjectWithFileNameCommand, the same command the
                // recent-files menu entries run.
                CommandLineArgumentsProcessor commandLineArgumentsProcessor = new CommandLineArgumentsProcessor(commandLineArgumentsParser, openProjectWithFileNameCommand.Execute);
                // The handler must be attached before ExecuteCommandLineCommands runs, or errors
                // raised during execution would not be shown; the message box service is only
                // resolved when an error actually occurs.
                commandLineArgumentsProcessor.CommandLineError += (sender, e) => this.container.Resolve<IMessageBoxService>().ShowError(e.ErrorMessage);
                commandLineArgumentsProcessor.ExecuteCommandLineCommands();
            }

            // The license check runs after menus are linked and command-line files are processed,
            // so it can end the application even when a project was just opened from the command
            // line.
            LicenseManager licenseManager = container.Resolve<LicenseManager>();
            CheckLicenseResult checkLicenseResult = licenseManager.CheckLicense(this.container.Resolve<IUserSession>());
            // Any result other than Continue ends the application through the exit command, so no
            // disclaimer is shown in that case; a Cancel in its save prompt does not keep it open,
            // and the project it kept is dropped so the shell's closing does not ask again.
            if (checkLicenseResult != CheckLicenseResult.Continue)
            {
                this.container.Resolve<IProjectController>().ExitCommand.Execute(EmptyCommandParameter.Empty);
                this.container.Resolve<IUserSession>().CurrentProject = null;
                System.Windows.Application.Current.Shutdown();
            }
            else
            {
                // When HideDisclaimerOnApplicationStartup is true nothing is shown here; a menu
                // entry is also linked to a ShowDisclaimerWindowCommand, so the disclaimer can
                // still be opened later.
                if (!this.container.Resolve<IUserSessionBase>().UserInfo.HideDisclaimerOnApplicationStartup)
                {
                    this.container.Resolve<ApplicationController>().ShowDisclaimerWindowCommand.Execute(EmptyCommandParameter.Empty);
                }
            }
        }

        #endregion

        #region Privatmethoden

        /// <summary>
        /// Registers services and types at the Unity container.
        /// </summary>
        private static void RegisterServices(IUnityContainer container)
        {
            // ContainerControlledLifetimeManager makes the container hand out one MenuManager, so
            // the instance whose commands are linked during Initialize is the same one every later
            // Resolve returns.
            container.RegisterType<MenuManager>(new ContainerControlledLifetimeManager());

            // Registered without a lifetime manager, MainView gets a new instance on each resolve,
            // as Unity does by default; RegisterViews later assigns it to MainRegion.
            container.RegisterType<MainView>();
            // These mappings let callers resolve IAboutForm and IDisclaimerWindow as interfaces
            // while receiving the About and DisclaimerWindow types.
            container.RegisterType<IAboutForm, About>();
            container.RegisterType<IDisclaimerWindow, DisclaimerWindow>();
        }

        /// <summary>
        /// Creates and registers menu items
        /// </summary>
        private void CreateAndRegisterMenuItems()
        {
            // This resolves the single MenuManager registered in RegisterServices.
            var manager = this.container.Resolve<MenuManager>();
            
            // ProjectController is registered as a single instance, so every line links its commands.
            manager.LinkNewCommand(this.container.Resolve<ProjectController>().NewProjectCommand);
            manager.LinkSaveCommand(this.container.Resolve<ProjectController>().SaveCurrentProjectCommand);

            manager.LinkOpenCommand(this.container.Resolve<ProjectController>().OpenProjectCommand);
            // The recent-files entries receive the service and, as a separate argument, its
            // MaximumItems value.
            manager.LinkOpenRecentUsedFileCommand(this.container.Resolve<ProjectController>().OpenProjectWithFileNameCommand, container.Resolve<RecentUsedFilesService>(), container.Resolve<RecentUsedFilesService>().MaximumItems);

            manager.LinkCloseCommand(this.container.Resolve<ProjectController>().CloseCurrentProjectCommand);
            manager.LinkSaveAsCommand(this.container.Resolve<ProjectController>().SaveCurrentProjectAsCommand);
            manager.LinkExitCommand(this.container.Resolve<ProjectController>().ExitCommand);

            manager.LinkPrintCommand(this.container.Resolve<ProjectController>().PrintCommand);

            manager.LinkAboutCommand(this.container.Resolve<IApplicationController>().ShowAboutWindowCommand);
            manager.LinkEULACommand(this.container.Resolve<IApplicationController>().ShowEULACommand);
            manager.LinkRegisterCommand(this.container.Resolve<IApplicationController>().ShowRegistrationFormCommand);
            manager.LinkDisclaimerCommand(this.container.Resolve<IApplicationController>().ShowDisclaimerWindowCommand);
            manager.LinkHelpCommand(this.container.Resolve<IApplicationController>().ShowHelpCommand);
            manager.LinkShowGuiLanguageSelectionCommand(this.container.Resolve<IApplicationController>().ShowGuiLanguageSelectionWindowCommand);

            manager.LinkPrintCommand(this.container.Resolve<ProjectController>().PrintCommand);
            manager.LinkPrintPreviewCommand(this.container.Resolve<ProjectController>().PrintPreviewCommand);

            manager.LinkExportCommand(this.container.Resolve<ProjectController>().ExportCommand);
            // All five export entries share ExportToWordProcessorCommand. They differ only in the
            // ExportCommandParameter each passes: "pdf", "html", "docx", "doc", or "*" for the
            // remaining formats.
            manager.LinkExportToPdfCommand(this.container.Resolve<ProjectController>().ExportToWordProcessorCommand, new ExportCommandParameter("pdf"));
            manager.LinkExportToWebPageCommand(this.container.Resolve<ProjectController>().ExportToWordProcessorCommand, new ExportCommandParameter("html"));
            manager.LinkExportToWord2007Command(this.container.Resolve<ProjectController>().ExportToWordProcessorCommand, new ExportCommandParameter("docx"));
            manager.LinkExportToWord972003Command(this.container.Resolve<ProjectController>().ExportToWordProcessorCommand, new ExportCommandParameter("doc"));
            manager.LinkExportToOtherCommand(this.container.Resolve<ProjectController>().ExportToWordProcessorCommand, new ExportCommandParameter("*"));
        }

        /// <summary>
        /// Registers views at the prism region manager.
        /// </summary>
        private void RegisterViews()
        {
            // RegisterViewWithRegion registers a view type against a region name; Prism creates
            // the view when a region with that name becomes available, so the names must match
            // those used by the shell's regions.
            this.regionManager.RegisterViewWithRegion("DataInputRegion", typeof(DataInputView));
            this.regionManager.RegisterViewWithRegion("ExportRegion", typeof(ExportView));
            this.regionManager.RegisterViewWithRegion("TranslationsRegion", typeof(TranslationsView));
            this.regionManager.RegisterViewWithRegion("MainRegion", typeof(MainView));

            // Seven views are registered for DataInputTabcontroleRegion; they are added to that
            // region in the order listed here.
            this.regionManager.RegisterViewWithRegion("DataInputTabcontroleRegion", typeof(IdentificationView));
            this.regionManager.RegisterViewWithRegion("DataInputTabcontroleRegion", typeof(ManufacturerView));
            this.regionManager.RegisterViewWithRegion("DataInputTabcontroleRegion", typeof(DirectivesView));
            this.regionManager.RegisterViewWithRegion("DataInputTabcontroleRegion", typeof(StandardsView));
            this.regionManager.RegisterViewWithRegion("DataInputTabcontroleRegion", typeof(DocumentsView));
            this.regionManager.RegisterViewWithRegion("DataInputTabcontroleRegion", typeof(DeclarationView));
            this.regionManager.RegisterViewWithRegion("DataInputTabcontroleRegion", typeof(EssentialRequirementsView));
        }
        #endregion


    }

}
