/*
 * Tests the user session: the infrastructure module registers one session object under both of its
 * interfaces, and setting CurrentProject raises CurrentProjectChanged and then PropertyChanged
 * only when the value really changes. Both handlers write to one list, so the expected array
 * checks the order of the events as well as their count.
 */
using System.Collections.Generic;
using System.IO;
using Unity;
using Valrozo.ecDeclare.Infrastructure;
using Valrozo.Infrastructure;
using Valrozo.Tests.EcDeclare;
using Xunit;

namespace Valrozo.Tests.EcDeclareInfrastructure
{
    public class UserSessionTests
    {
        [Fact]
        public void ModuleRegistersOneSessionUnderBothInterfaces()
        {
            var container = new UnityContainer();
            // The module is given a message box service before it is built.
            container.RegisterInstance<IMessageBoxService>(new MessageBoxServiceDouble(new List<string>()));

            new ValrozoEcDeclareInfrastructureModule(container);

            Assert.Same(container.Resolve<IUserSession>(), container.Resolve<IUserSessionBase>());
        }

        [Fact]
        public void ChangingTheCurrentProjectRaisesItsEventsOnce()
        {
            // A fresh temp file serves as the session's settings path, so nothing is shared
            // between runs.
            var session = new UserSession(new UserInfo(new MessageBoxServiceDouble(new List<string>())), Path.GetTempFileName());
            var raised = new List<object>();
            session.CurrentProjectChanged += (s, e) => raised.Add(e.Project);
            session.PropertyChanged += (s, e) => raised.Add(e.PropertyName);
            var project = new Project();

            session.CurrentProject = project;
            // Assigning the project that is already current must raise neither event.
            session.CurrentProject = project;
            session.CurrentProject = null;

            // Each real change gives the new project (null when cleared) followed by the property
            // name, for two pairs from three assignments.
            Assert.Equal(new object[] { project, "CurrentProject", null, "CurrentProject" }, raised);
        }
    }
}
