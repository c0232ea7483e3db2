using System.Windows;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.UnityExtensions;
using Unity;

namespace Valrozo.ecDeclare.Wpf.App {
    using Valrozo.Infrastructure;
    using Valrozo.Infrastructure.UI.Wpf;
    using Valrozo.ecDeclare.Core.Wpf;
    using Valrozo.ecDeclare.Infrastructure;
    using Valrozo.ecDeclare.Infrastructure.UI;

    /// <summary>
    /// Creates ecDeclare's modules and its shell.
    /// </summary>
    internal class Bootstrapper : UnityBootstrapper {
        private string[] commandLineArguments;

        public void SetCommandLineArguments(string[] arguments) {
            this.commandLineArguments = arguments;
        }

        /// <summary>
        /// The shell is built in <see cref="InitializeModules"/>, once the user session and the GUI
        /// language are known.
        /// </summary>
        protected override DependencyObject CreateShell() {
            return null;
        }

        /// <summary>
        /// Registers what no module registers, then builds the modules in catalog order. Before the
        /// core module, which builds the views and resolves IShell, the GUI language of the user
        /// settings is applied and the shell is shown.
        /// </summary>
        protected override void InitializeModules() {
            Container.RegisterInstance<ICommandLineArgumentsParser>(new CommandLineArgumentsParser(this.commandLineArguments));
            Container.RegisterInstance(new RecentUsedFilesService(new RecentUsedFilesAppDataRepository(PathHelper.RecentUsedFilesPath), 10));
            Container.RegisterInstance<IGuiLanguageManagementSettings>(new GuiLanguageManagementSettings {
                LocalizationPath = PathHelper.LocalizationPath,
                SettingsFilePath = PathHelper.SettingsPath
            });
            // The evaluation stays in force: no key is valid for these parameters.
            Container.RegisterInstance<ILicenseSettings>(new LicenseSettings {
                ApplicationName = "ecDeclare",
                InternetDomain = "valrozo.example",
                EvaluationMonitorKey = @"Valrozo\ecDeclare 1.0",
                CanExpire = true,
                EvaluationPeriod = 30,
                ExtendedEvaluationPeriod = 60,
                LicenseParameters = "ecDeclare 1.0",
                LicensePath = PathHelper.LicensePath,
                SettingsFilePath = PathHelper.SettingsPath
            });

            foreach (var moduleType in GetModuleCatalog().Modules) {
                if (moduleType == typeof(CoreModule)) {
                    Container.Resolve<IGuiLanguageService>().InitializeGuiLanguage();
                    var shell = Container.Resolve<Shell>();
                    Container.RegisterInstance<IShell>(shell);
                    shell.Show();
                }
                ((IModule)Container.Resolve(moduleType)).Initialize();
            }
        }

        /// <summary>
        /// Declares the modules, in the order their constructors need one another's services.
        /// </summary>
        protected override IModuleCatalog GetModuleCatalog() {
            var catalog = new ModuleCatalog();
            catalog.AddModule(typeof(ValrozoInfrastructureUIWpfModule));
            catalog.AddModule(typeof(ValrozoEcDeclareInfrastructureModule), "ValrozoInfrastructureUIWpfModule");
            catalog.AddModule(typeof(RepositoriesModule), "ValrozoEcDeclareInfrastructureModule");
            catalog.AddModule(typeof(EcDeclareInfrastructureUIModule), "RepositoriesModule");
            catalog.AddModule(typeof(CoreModule), "EcDeclareInfrastructureUIModule");
            return catalog;
        }
    }
}
