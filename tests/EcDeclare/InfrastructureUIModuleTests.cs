/*
 * Tests that building EcDeclareInfrastructureUIModule on a container that already holds an
 * open-and-save dialog configuration shares one application controller under two registrations and
 * adds the project and report dialog keys to that same configuration.
 */
using Unity;
using Valrozo.ecDeclare.Infrastructure.UI;
using Valrozo.Infrastructure;
using Xunit;

namespace Valrozo.Tests.EcDeclare
{
    public class InfrastructureUIModuleTests
    {
        [Fact]
        public void ModuleSharesOneControllerUnderBothNamesAndRegistersTheDialogKeys()
        {
            var container = new UnityContainer();
            var dialogs = new OpenAndSaveDialogConfiguration();
            container.RegisterInstance<IOpenAndSaveDialogConfiguration>(dialogs);

            // The module receives the container with the dialog configuration already registered,
            // and the assertions read the same instance back.
            new EcDeclareInfrastructureUIModule(container);

            Assert.Same(container.Resolve<IApplicationController>(), container.Resolve<ApplicationController>());
            Assert.Contains("*.ecd", dialogs.GetConfigurationByKey("projectfile").Filter);
            Assert.True(dialogs.HasConfigurationWithKey("reportfile"));
        }
    }
}
