using System.ComponentModel;
using Microsoft.Practices.Prism.Commands;
using Unity;
using Unity.Injection;
using Unity.Lifetime;
using Unity.Resolution;
using Valrozo.LabelGen.Infrastructure;
using System.Windows;
using Valrozo.LabelGen.Infrastructure.UI;
using Valrozo.Infrastructure;
using Valrozo.Infrastructure.UI;
using System.Diagnostics;

namespace Valrozo.LabelGen.Presentation
{
    /// <summary>
    /// Represents the main window controller which functions as the application view controller
    /// responsible for creating and managing UI elements of the application.
    /// </summary>
    public class ApplicationController : IApplicationController
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="ApplicationController"/> class.
        /// </summary>
        /// <param name="container">The container is used by this object to resolve other objects.</param>
        public ApplicationController(IUnityContainer container)
        {
            // The container is kept so each command resolves a fresh About or RegistrationForm
            // when it runs, not when the controller is built.
            this.container = container;

            // All four commands are created here and never reassigned, so bindings made after
            // construction always see the same instances.
            ShowAboutWindowCommand = new DelegateCommand<EmptyCommandParameter>(ShowAboutWindowCommandExecute);
            ShowEULACommand = new DelegateCommand<EmptyCommandParameter>(ShowEULACommandExecute);
            ShowHelpCommand = new DelegateCommand<EmptyCommandParameter>(ShowHelpCommandExecute);
            ShowRegistrationFormCommand = new DelegateCommand<EmptyCommandParameter>(ShowRegistrationFormCommandExecute);
        }
        #endregion

        #region Command Handlers
        /// <summary>
        /// Executes the <see cref="ShowAboutWindowCommand"/>.
        /// </summary>
        /// <param name="obj"></param>
        private void ShowAboutWindowCommandExecute(EmptyCommandParameter obj)
        {
            // A new About window is resolved on every execution; ShowDialog blocks until the user
            // closes it.
            About about = container.Resolve<About>();
            about.ShowDialog();
        }

        /// <summary>
        /// Executes the <see cref="ShowEULACommand"/>.
        /// </summary>
        /// <param name="obj"></param>
        private void ShowEULACommandExecute(EmptyCommandParameter obj)
        {
            // The Process is disposed after Start returns, which releases only the local handle
            // and does not close the viewer that was launched.
            using (Process process = new Process())
            {
                // The EULA path is opened through the shell, so whichever program is registered
                // for its file type displays it.
                process.StartInfo.FileName = PathHelper.GetEULAPath;

                try
                {
                    // Start throws Win32Exception when the file is missing or no program is
                    // associated with it; that case is turned into a message box instead of a
                    // crash.
                    process.Start();
                }
                catch (Win32Exception)
                {
                    MessageBox.Show(Source.Controllers.ControllersResource.CantOpenFileMessage,
                        Source.Controllers.ControllersResource.ErrorCaption,
                        MessageBoxButton.OK,
                        MessageBoxImage.Hand);
                }
            }
        }

        /// <summary>
        /// Executes the <see cref="ShowHelpCommand"/>.
        /// </summary>
        /// <param name="obj"></param>
        private static void ShowHelpCommandExecute(EmptyCommandParameter obj)
        {
            // The handler is static because it uses no instance state, only the help path.
            using (Process process = new Process())
            {
                process.StartInfo.FileName = PathHelper.HelpPath;

                try
                {
                    // As with the EULA, a Win32Exception from a missing file or an unassociated
                    // file type is reported to the user and swallowed.
                    process.Start();
                }
                catch (Win32Exception)
                {
                    MessageBox.Show(Source.Controllers.ControllersResource.CantOpenFileMessage,
                        Source.Controllers.ControllersResource.ErrorCaption,
                        MessageBoxButton.OK,
                        MessageBoxImage.Hand);
                }
            }
        }

        
        /// <summary>
        /// Executes the <see cref="ShowRegistrationFormCommand"/>.
        /// </summary>
        /// <param name="obj"></param>
        private void ShowRegistrationFormCommandExecute(EmptyCommandParameter obj)
        {
            // The registration form is modal, so the caller's window stays blocked until it
            // closes.
            container.Resolve<RegistrationForm>().ShowDialog();
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets the <see cref="DelegateCommand"/> to handle the command to show the about window.
        /// </summary>
        public DelegateCommand<EmptyCommandParameter> ShowAboutWindowCommand { get; private set; }

        /// <summary>
        /// Gets the <see cref="DelegateCommand"/> to handle the command to show the EULA.
        /// </summary>
        public DelegateCommand<EmptyCommandParameter> ShowEULACommand { get; private set; }

        /// <summary>
        /// Gets the <see cref="DelegateCommand"/> to handle the command to show the help file.
        /// </summary>
        public DelegateCommand<EmptyCommandParameter> ShowHelpCommand { get; private set; }

        /// <summary>
        /// Gets the <see cref="DelegateCommand"/> to handle the command to show the registration form.
        /// </summary>
        public DelegateCommand<EmptyCommandParameter> ShowRegistrationFormCommand { get; private set; }
        #endregion

        #region Private fields
        /// <summary>
        /// Dependancy injection <see cref="IUnityContainer"/>.
        /// </summary>
        private IUnityContainer container;
        #endregion
    }
}
