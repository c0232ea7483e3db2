namespace Valrozo.Infrastructure.UI.Wpf
{
    using System;
    using Unity;

    /// <summary>
    /// <see cref="IServiceProvider"/> over the Unity container, for services that look parts up by
    /// type (<see cref="GuiLanguageService"/>). A type not registered gives null.
    /// </summary>
    public class UnityServiceProvider : IServiceProvider
    {
        private readonly IUnityContainer container;

        public UnityServiceProvider(IUnityContainer container)
        {
            if (container == null)
            {
                throw new ArgumentNullException("container", "container is null.");
            }

            this.container = container;
        }

        public object GetService(Type serviceType)
        {
            return this.container.IsRegistered(serviceType) ? this.container.Resolve(serviceType) : null;
        }
    }
}
