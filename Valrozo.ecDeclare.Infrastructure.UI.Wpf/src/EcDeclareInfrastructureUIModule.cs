using System;
using Microsoft.Practices.Prism.Modularity;
using Unity;
using Unity.Injection;
using Unity.Lifetime;
using Unity.Resolution;
using Valrozo.Infrastructure;
using Valrozo.ecDeclare.Reporting;

namespace Valrozo.ecDeclare.Infrastructure.UI {
    /// <summary>
    /// Your custom Prism module for this module assembly.
    /// </summary>
    public class EcDeclareInfrastructureUIModule : IModule {
        #region Constructors (1)

        /// <summary>
        /// Initializes a new instance of the <see cref="EcDeclareInfrastructureUIModule"/> class.
        /// </summary>
        /// <param name="container">The container.</param>
        public EcDeclareInfrastructureUIModule(IUnityContainer container) {
            if (container == null) {
                throw new ArgumentNullException("container", "container is null.");
            }

			// Both controllers are registered with ContainerControlledLifetimeManager, so they are
			// container-wide singletons. Every consumer then shares one ProjectController and one
			// set of command instances and event subscriptions.
			// The concrete types too, as code also resolves ProjectController and ApplicationController.
			container.RegisterType<ProjectController>(new ContainerControlledLifetimeManager());
			container.RegisterType<ApplicationController>(new ContainerControlledLifetimeManager());
			container.RegisterType<IProjectController, ProjectController>(new ContainerControlledLifetimeManager());
			container.RegisterType<IApplicationController, ApplicationController>(new ContainerControlledLifetimeManager());
			container.RegisterType<IReportDataService, ReportDataService>();

			// The open and save dialogs of ProjectController and ReportService ask for these keys;
			// project files are saved with the extension .ecd.
			IOpenAndSaveDialogConfiguration dialogConfiguration = container.Resolve<IOpenAndSaveDialogConfiguration>();
			dialogConfiguration.Register("projectfile", new OpenAndSaveDialogConfigurationEntry("ecDeclare (*.ecd)|*.ecd", PathHelper.ProjectFolder));
			dialogConfiguration.Register("reportfile", new OpenAndSaveDialogConfigurationEntry(string.Empty, PathHelper.ReportFolder));

        }
        #endregion Constructors

        #region Public Methods (1)

        /// <summary>
        /// Notifies the module that it has be initialized.
        /// </summary>
        public void Initialize() {
        }
        #endregion Public Methods
    }
}
