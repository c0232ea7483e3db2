using System;
using Valrozo.LabelGen.Model;

namespace Valrozo.LabelGen.Infrastructure.UI
{
    /// <summary>
    /// Carries the project that was current and the one that is current now; either may be null.
    /// </summary>
    public class CurrentProjectChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CurrentProjectChangedEventArgs"/> class.
        /// </summary>
        public CurrentProjectChangedEventArgs(Project oldProject, Project newProject)
        {
            this.OldProject = oldProject;
            this.NewProject = newProject;
        }

        /// <summary>
        /// Gets the project that was current before the change.
        /// </summary>
        public Project OldProject { get; private set; }

        /// <summary>
        /// Gets the project that is current after the change.
        /// </summary>
        public Project NewProject { get; private set; }
    }
}
