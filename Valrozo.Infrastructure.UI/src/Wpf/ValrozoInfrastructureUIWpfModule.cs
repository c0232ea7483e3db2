/*
 * Registers UI services, licensing forms and models, and GUI language types with the Unity
 * container while the module is being constructed, so they can be resolved before Initialize runs;
 * Initialize itself does nothing. Types registered without a lifetime manager are built fresh on
 * each resolve. Those with ContainerControlledLifetimeManager are created once and shared for the
 * container's life.
 */
using System;
using Microsoft.Practices.Prism.Modularity;
using Unity;
using Unity.Injection;
using Unity.Lifetime;
using Unity.Resolution;

namespace Valrozo.Infrastructure.UI.Wpf
{
    /// <summary>
    ///     The Valrozo.Infrastructure.Wpf Infrastructure.Wpf <see cref="IModule" /> class.
    /// </summary>
    public class ValrozoInfrastructureUIWpfModule : IModule
    {
        #region Constructors and Destructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="ValrozoInfrastructureUIWpfModule" /> class.
        /// </summary>
        /// <param name="container">The container.</param>
        /// <exception cref="System.ArgumentNullException">
        ///     container is null.
        /// </exception>
        public ValrozoInfrastructureUIWpfModule(IUnityContainer container)
        {
            // A null container fails before any registration is made, so no partial set of
            // mappings is left behind.
            if (container == null)
            {
                throw new ArgumentNullException("container", "container is null.");
            }

            // Register Log Service
            container.RegisterType<ILoggerService, WpfLoggerService>();

            // Register UI Services
            container.RegisterType<IMessageBoxService, WpfMessageBoxService>();
            container.RegisterType<IOpenFileService, WPFOpenFileService>();
            container.RegisterType<IPrintDialogService, WPFPrintDialogService>();
            container.RegisterType<ISaveFileService, WPFSaveFileService>();
            container.RegisterType<IWaitService, WPFWaitService>();
            // One shared dialog configuration, so any settings applied through it are seen by
            // every consumer that resolves it.
            container.RegisterType<IOpenAndSaveDialogConfiguration, OpenAndSaveDialogConfiguration>(new ContainerControlledLifetimeManager());
            container.RegisterType<IImageService, ImageService>();

            // Register license stuff
            container.RegisterType<RegistrationFormModel>(new ContainerControlledLifetimeManager());
            // A single EvaluationFormModel per container keeps the RequiredAction and evaluation
            // state that its constructor computes for later showings of the form. Resolving it
            // needs an ILicenseSettings registration, which this module does not make.
            container.RegisterType<EvaluationFormModel>(new ContainerControlledLifetimeManager());
            container.RegisterType<EvaluationForm>();
            container.RegisterType<RegistrationForm>();
            container.RegisterType<LicenseManager>(new ContainerControlledLifetimeManager());

            // Register GUI Language; the program registers IGuiLanguageManagementSettings with its paths.
            container.RegisterType<IServiceProvider, UnityServiceProvider>();
            container.RegisterType<IGuiLanguageService, GuiLanguageService>();
            container.RegisterType<IAvailableGuiLanguagesRepository, AvailableGuiLanguagesRepository>();
            container.RegisterType<IGuiLanguageSelectionWindow, GuiLanguageSelectionWindow>();
        }

        #endregion Constructors and Destructors

        #region Public Methods

        /// <summary>
        ///     Initializes this instance.
        /// </summary>
        public void Initialize()
        {
        }

        #endregion Public Methods
    }
}
