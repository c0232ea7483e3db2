/*
 * Carries the project that became current when CurrentProjectChanged fires; only the constructor
 * sets it.
 */
namespace Valrozo.ecDeclare.Infrastructure
{
    using System;

    [Serializable]
    public class CurrentProjectChangedEventArgs : EventArgs
    {
        public CurrentProjectChangedEventArgs(Project project)
            => this.Project = project;

        public Project Project { get; private set; }
    }
}
