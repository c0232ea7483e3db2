/*
 * A Prism module that registers the messaging, session, licensing and licence-form types in the
 * Unity container. All registration happens in the constructor, and Initialize does nothing.
 */
using Microsoft.Practices.Prism.Modularity;
using Unity;
using Unity.Injection;
using Unity.Lifetime;
using Unity.Resolution;
using System;
using Valrozo.Infrastructure;
using Valrozo.Infrastructure.UI;
using Valrozo.Infrastructure.UI.Wpf;

namespace Valrozo.LabelGen.Infrastructure.UI
{
    public class InfrastructureUIModule : IModule
    {
        public InfrastructureUIModule(IUnityContainer container)
        {
            if (container == null)
            {
                throw new ArgumentNullException("container", "container is null.");
            }

            SetupViewsAndServices(container);
        }

        public void Initialize()
        {
        }

        private static void SetupViewsAndServices(IUnityContainer container)
        {
            // Registered without a lifetime manager, so each resolve creates a new message box
            // service.
            container.RegisterType<IMessageBoxService, WpfMessageBoxService>();
            // One UserSession per container, so every consumer of IUserSession shares the same
            // session.
            container.RegisterType<IUserSession, UserSession>(new ContainerControlledLifetimeManager());

            // The licence file sits under the user's roaming application data folder, built by
            // string concatenation with backslash separators.
            string licensingFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Labelgen\Labelgen 2.0\" + "LabelGen.lic";
            // The evaluation form model reads LabelGen's values from these settings: a 30-day
            // evaluation and a 60-day extended period. With CanExpire false, continuing the
            // evaluation is always allowed. The user settings file lies beside the licence file.
            container.RegisterInstance<ILicenseSettings>(new LicenseSettings
                {
                    ApplicationName = "LabelGen",
                    InternetDomain = InfrastructureUIModuleResource.DomainnameMessage,
                    EvaluationMonitorKey = "K0pQ*Y0W%a",
                    CanExpire = false,
                    EvaluationPeriod = 30,
                    ExtendedEvaluationPeriod = 60,
                    LicensePath = licensingFolder,
                    LicenseParameters = Source.Licensing.RegistrationParameterResource.RegistrationEncryptedLicenseParameters,
                    SettingsFilePath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(licensingFolder), "Settings.xml")
                });
            // The three dependencies are resolved at this point and passed as fixed constructor
            // values. The registrations above must therefore come first, or these Resolve calls
            // would fail or get different objects.
            container.RegisterType<RegistrationFormModel>(new ContainerControlledLifetimeManager(), new InjectionConstructor(
                    container.Resolve<IUserSession>(),
                    container.Resolve<IMessageBoxService>(),
                    container.Resolve<ILicenseSettings>()));

            // A single evaluation model is kept per container, so every EvaluationForm resolved
            // from this container shares it.
            container.RegisterType<EvaluationFormModel>(new ContainerControlledLifetimeManager());

            container.RegisterType<EvaluationForm>();
            container.RegisterType<RegistrationForm>();

            // LicenseManager is registered as one shared instance per container.
            container.RegisterType<LicenseManager>(new ContainerControlledLifetimeManager());
        }
    }
}
