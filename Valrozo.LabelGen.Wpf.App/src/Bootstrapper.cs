/*
 * Sets up the Prism and Unity startup for the app. The caller must pass in the command-line
 * arguments before Run, because InitializeModules reads them. InitializeModules then registers a
 * parser for those arguments and a recent-files service as shared container instances before the
 * modules load. CreateShell builds the main window through the container, and GetModuleCatalog
 * lists the three modules.
 */
using System.Windows;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.UnityExtensions;
using Unity;
using Unity.Injection;
using Unity.Lifetime;
using Unity.Resolution;

namespace Valrozo.LabelGen.Wpf.App {
    using Valrozo.Infrastructure;
    using Valrozo.LabelGen.Infrastructure;
    using Valrozo.LabelGen.Infrastructure.Repositories;
    using Valrozo.LabelGen.Infrastructure.UI;
    using Valrozo.LabelGen.Presentation.Source;

    internal class Bootstrapper: UnityBootstrapper {
        /// <summary>
        /// Null until SetCommandLineArguments is called, and passed to the parser as it is.
        /// </summary>
        private string[] commandLineArguments;

        public void SetCommandLineArguments(string[] arguments) {
            this.commandLineArguments = arguments;
        }

        protected override void InitializeModules() {
            var parser = new CommandLineArgumentsParser(this.commandLineArguments);
            // Both registrations come before base.InitializeModules so that the modules can
            // resolve these instances while they initialize.
            Container.RegisterInstance<ICommandLineArgumentsParser>(parser);
            Container.RegisterInstance<RecentUsedFilesService>(
                new RecentUsedFilesService(
                    new RecentUsedFilesAppDataRepository(PathHelper.RecentUsedFilesPath), 10));

            
            base.InitializeModules();
        }

        /// <summary>
        /// Composite UnityBootstrapper method. Entrypoint for modules.
        /// </summary>
        /// <returns></returns>
        protected override DependencyObject CreateShell() {
            var shell = Container.Resolve<Shell>();
            shell.Show();
            return shell;
        }

        /// <summary>
        /// Composite UnityBootstrapper method. 
        /// Declares modules to be loaded.
        /// This is the place for application specific modules. This exact method is a prime example.
        /// </summary>
        /// <returns></returns>
        protected override IModuleCatalog GetModuleCatalog() {
            var catalog = new ModuleCatalog();
            catalog.AddModule(typeof(InfrastructureRepositoriesModule));
            catalog.AddModule(typeof(Valrozo.LabelGen.Infrastructure.UI.InfrastructureUIModule));
            // The named dependencies make the catalog load PresentationModule only after both
            // infrastructure modules.
            catalog.AddModule(typeof(PresentationModule), "InfrastructureRepositoriesModule", "InfrastructureUIModule");
            return catalog;
        }

    }
}
