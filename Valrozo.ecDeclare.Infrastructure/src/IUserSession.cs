/*
 * Extends the base session contract with a settable current project and an event for its changes.
 */
namespace Valrozo.ecDeclare.Infrastructure
{
    using Valrozo.Infrastructure;
    using Microsoft.Practices.Prism.Commands;
    using System;

    public interface IUserSession : IUserSessionBase
    {
        event EventHandler<CurrentProjectChangedEventArgs> CurrentProjectChanged;

        Project CurrentProject { get; set; }
    }
}
