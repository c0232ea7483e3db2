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
        /// Creates the container with the event aggregator (under its interface and its class alike)
        /// and the region manager as single instances, creates the shell (its regions join the region
        /// manager as the shell's markup declares them), then initializes the modules.
        /// </summary>
        public void Run()
        {
            this.Container = new UnityContainer();
            var eventAggregator = new EventAggregator();
            this.Container.RegisterInstance<IEventAggregator>(eventAggregator);
            this.Container.RegisterInstance(eventAggregator);
            this.Container.RegisterInstance<IRegionManager>(new RegionManager(this.Container));
            this.CreateShell();
            this.InitializeModules();
        }

        protected abstract DependencyObject CreateShell();

        protected abstract IModuleCatalog GetModuleCatalog();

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
