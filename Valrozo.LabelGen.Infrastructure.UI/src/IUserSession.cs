using System;
using Valrozo.Infrastructure;
using Valrozo.LabelGen.Model;

namespace Valrozo.LabelGen.Infrastructure.UI
{
    /// <summary>
    /// LabelGen's session: the shared user information plus the label project that is open.
    /// </summary>
    public interface IUserSession : IUserSessionBase
    {
        /// <summary>
        /// Occurs when another project (or none) becomes the current one.
        /// </summary>
        event EventHandler<CurrentProjectChangedEventArgs> CurrentProjectChanged;

        /// <summary>
        /// Gets or sets the open project; null when no label is open.
        /// </summary>
        Project CurrentProject { get; set; }
    }
}
