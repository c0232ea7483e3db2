/*
 * Registers one shared user session in the Unity container while the module is constructed, before
 * Initialize runs.
 */
namespace Valrozo.ecDeclare.Infrastructure
{
    using Valrozo.ecDeclare.Infrastructure;
    using Valrozo.Infrastructure;
    using Microsoft.Practices.Prism.Modularity;
    using Unity;
    using Unity.Injection;
    using Unity.Lifetime;
    using Unity.Resolution;
    using System;

    public class ValrozoEcDeclareInfrastructureModule : IModule
    {
        public ValrozoEcDeclareInfrastructureModule(IUnityContainer container)
        {
            if (container == null)
            {
                throw new ArgumentNullException(nameof(container), "container is null.");
            }
            // IMessageBoxService must already be registered or Resolve throws; reading
            // SettingsPath also creates the application data folder.
            UserSession instance = new UserSession(new UserInfo(container.Resolve<IMessageBoxService>(new ResolverOverride[0])), PathHelper.SettingsPath);
            container.RegisterInstance<IUserSession>(instance);
            // The same instance is registered under both interfaces, so either lookup yields one
            // session.
            container.RegisterInstance<IUserSessionBase>(instance);
        }

        public void Initialize()
        {
        }
    }
}
