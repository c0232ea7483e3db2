using Microsoft.Practices.Prism.Modularity;
using Unity;
using Unity.Injection;
using Unity.Lifetime;
using Unity.Resolution;
using System;

namespace Valrozo.LabelGen.Infrastructure.UI
{
    /// <summary>
    /// Module that registers the session and licensing services. All work happens in the
    /// constructor, so the registrations exist before Initialize runs.
    /// </summary>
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
            // Registered first because the registration model below resolves it straight away for
            // its constructor.
            container.RegisterType<IUserSession, UserSession>(new ContainerControlledLifetimeManager());

            // RegistrationFormModel and LicenseManager get the same license file path, so both use
            // one file under the user's roaming application data.
            string licensingFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Labelgen\Labelgen 2.0\" + "LabelGen.lic";
            container.RegisterType<RegistrationFormModel>(new ContainerControlledLifetimeManager(), new InjectionConstructor(
                    container.Resolve<IUserSession>(),
                    licensingFolder,
                    Source.Licensing.RegistrationParameterResource.RegistrationEncryptedLicenseParameters,
                    container.Resolve<Model.ILabelDataRepository>()));

            // The model gets a 30-day evaluation and a 60-day extended period. With canExpire
            // false, continuing the evaluation is always allowed.
            container.RegisterType<EvaluationFormModel>(new ContainerControlledLifetimeManager(), new InjectionConstructor(
                    "LabelGen",
                    InfrastructureUIModuleResource.DomainnameMessage,
                    "K0pQ*Y0W%a",
                    false,
                    30, 
                    60));

            // Registered without a lifetime manager, so each resolve creates a new window.
            container.RegisterType<EvaluationForm>();
            container.RegisterType<RegistrationForm>();

            container.RegisterType<LicenseManager>(new ContainerControlledLifetimeManager(),
                new InjectionConstructor(
                    container.Resolve<IUnityContainer>(),
                    licensingFolder,
                    Source.Licensing.RegistrationParameterResource.RegistrationEncryptedLicenseParameters));
        }
    }
}
