// Stand-in for Prism (the composite application library), written from its callers: starts an
// application on a Unity container: shell first, then the modules of the catalog.
using System.Windows;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Unity;

namespace Microsoft.Practices.Prism.UnityExtensions
{
    public abstract class UnityBootstrapper
    {
        /// <summary>
        /// Gets the container; set by <see cref="Run"/>.
        /// </summary>
        public IUnityContainer Container { get; private set; }

        /// <summary>
        /// Creates and configures the container, creates the shell (its regions join the region
        /// manager as the shell's markup declares them), then initializes the modules.
        /// </summary>
        public void Run()
        {
            this.Container = new UnityContainer();
            this.ConfigureContainer();
            this.CreateShell();
            this.InitializeModules();
        }

        /// <summary>
        /// Registers the event aggregator and the region manager as single instances, under their
        /// interfaces and their classes alike. The container itself is resolvable as
        /// <see cref="IUnityContainer"/> already.
        /// </summary>
        protected virtual void ConfigureContainer()
        {
            var eventAggregator = new EventAggregator();
            this.Container.RegisterInstance<IEventAggregator>(eventAggregator);
            this.Container.RegisterInstance(eventAggregator);

            var regionManager = new RegionManager(this.Container);
            this.Container.RegisterInstance<IRegionManager>(regionManager);
            this.Container.RegisterInstance(regionManager);
        }

        protected abstract DependencyObject CreateShell();

        protected virtual IModuleCatalog GetModuleCatalog()
        {
            return new ModuleCatalog();
        }

        /// <summary>
        /// Builds each module of <see cref="GetModuleCatalog"/> through the container and initializes
        /// it, each once, after the modules it depends on.
        /// </summary>
        protected virtual void InitializeModules()
        {
            foreach (var moduleType in this.GetModuleCatalog().Modules)
            {
                ((IModule)this.Container.Resolve(moduleType)).Initialize();
            }
        }
    }
}
