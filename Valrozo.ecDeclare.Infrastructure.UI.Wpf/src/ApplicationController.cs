using System.Diagnostics;
using System.IO;
using System.ComponentModel;
using Microsoft.Practices.Prism.Commands;
using Unity;
using Unity.Injection;
using Unity.Lifetime;
using Unity.Resolution;
using Valrozo.Infrastructure;
using Valrozo.Infrastructure.UI.Wpf;
using Valrozo.ecDeclare.Infrastructure.UI.Wpf;

namespace Valrozo.ecDeclare.Infrastructure.UI {
    /// <summary>
    /// Controller for other commands.
    /// </summary>
    public class ApplicationController : IApplicationController {
        #region Fields (1)

        private IUnityContainer container;
        #endregion Fields

        #region Constructors (1)

        /// <summary>
        /// Initializes a new instance of the <see cref="ApplicationController"/> class.
        /// </summary>
        /// <param name="container">The container.</param>
        public ApplicationController(IUnityContainer container) {
            // The container is not null-checked here, unlike in ProjectController. A null
            // container fails only when a command first resolves a service.
            this.container = container;

			ShowAboutWindowCommand = new DelegateCommand<EmptyCommandParameter>(OnShowAboutWindowCommandExecute);
			ShowEULACommand = new DelegateCommand<EmptyCommandParameter>(OnShowEULACommandExecute);
			// Help is enabled only while the help file exists on disk. The command is never
			// re-queried here, so its state can become stale if the file appears or disappears.
			ShowHelpCommand = new DelegateCommand<EmptyCommandParameter>(OnShowHelpCommandExecute, OnShowHelpCommandCanExecute);
			ShowRegistrationFormCommand = new DelegateCommand<EmptyCommandParameter>(OnShowRegistrationFormCommandExecute);
			ShowDisclaimerWindowCommand = new DelegateCommand<EmptyCommandParameter>(OnShowDisclaimerWindowCommandExecute);
			ShowGuiLanguageSelectionWindowCommand = new DelegateCommand<EmptyCommandParameter>(OnShowGuiLanguageSelectionWindowCommandExecute);

        }
        #endregion Constructors

        #region Public Properties (6)

        /// <summary>
        /// Gets a command that will show the about window when executed.
        /// </summary>
        public DelegateCommand<EmptyCommandParameter> ShowAboutWindowCommand { get; private set; }

        /// <summary>
        /// Gets the show EULA command.
        /// </summary>
        public DelegateCommand<EmptyCommandParameter> ShowEULACommand { get; private set; }

        /// <summary>
        /// Gets the show disclaimer window command.
        /// </summary>
        public DelegateCommand<EmptyCommandParameter> ShowDisclaimerWindowCommand { get; private set; }

        /// <summary>
        /// Gets command that shows GUI language selection window.
        /// </summary>
        public DelegateCommand<EmptyCommandParameter> ShowGuiLanguageSelectionWindowCommand { get; private set; }

        /// <summary>
        /// Gets the show help command.
        /// </summary>
        public DelegateCommand<EmptyCommandParameter> ShowHelpCommand { get; private set; }

        /// <summary>
        /// Gets the show registration form command.
        /// </summary>
        public DelegateCommand<EmptyCommandParameter> ShowRegistrationFormCommand { get; private set; }
        #endregion Public Properties

        #region Private Static Methods (1)

        /// <summary>
        /// This shares the same PathHelper.HelpPath check that the execute handler repeats.
        /// </summary>
        private static bool OnShowHelpCommandCanExecute(EmptyCommandParameter obj) {
            return File.Exists(PathHelper.HelpPath);
        }
        #endregion Private Static Methods

        #region Private Methods (6)

        private void OnShowAboutWindowCommandExecute(EmptyCommandParameter obj) {
            var aboutForm = container.Resolve<IAboutForm>();
            aboutForm.ShowDialog();
        }

        private void OnShowEULACommandExecute(EmptyCommandParameter obj) {
            // Process.Start opens the document with whatever application the shell associates with
            // it. The Process object is disposed after the launch, and this does not close the
            // launched application.
            using (Process process = new Process()) {
                process.StartInfo.FileName = PathHelper.GetEULAPath;

                try {
                    // Win32Exception covers a missing file or a missing association. Any other
                    // exception type is not caught here and propagates.
                    process.Start();
                } catch (Win32Exception) {
                    // --- Ok, then we try to show a message to the user that
                    // --- EULA document could not be opened.
                    IMessageBoxService messageService = container.Resolve<IMessageBoxService>();
                    messageService.ShowError(ApplicationControllerResource.CannotOpenEULADocument);
                }
            }
        }

        private void OnShowDisclaimerWindowCommandExecute(EmptyCommandParameter obj) {
            var window = container.Resolve<IDisclaimerWindow>();
            window.ShowDialog();
        }

        private void OnShowGuiLanguageSelectionWindowCommandExecute(EmptyCommandParameter obj) {
            var service = container.Resolve<IGuiLanguageService>();
            service.ShowGuiLanguageSelectionWindow();
        }

        private void OnShowHelpCommandExecute(EmptyCommandParameter obj) {
            // The existence check is repeated here because the command may be executed directly or
            // after the file has been removed.
            if (!File.Exists(PathHelper.HelpPath)) {
                return;
            }

            using (Process process = new Process()) {
                process.StartInfo.FileName = PathHelper.HelpPath;

                try {
                    process.Start();
                } catch (Win32Exception) {
                    // --- Ok, then we try to show a message to the user that
                    // --- help file could not be opened.
                    IMessageBoxService messageService = container.Resolve<IMessageBoxService>();
                    messageService.ShowError(ApplicationControllerResource.CannotOpenHelpMessage);
                }
            }

        }

        private void OnShowRegistrationFormCommandExecute(EmptyCommandParameter obj) {
            // LicenseManager is fully qualified to pick the type in Valrozo.Infrastructure.UI.Wpf
            // by name.
            Valrozo.Infrastructure.UI.Wpf.LicenseManager licenseManager = container.Resolve<Valrozo.Infrastructure.UI.Wpf.LicenseManager>();
            licenseManager.ShowRegisterForm();
        }
        #endregion Private Methods
    }
}
