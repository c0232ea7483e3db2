namespace Valrozo.Infrastructure
{
    using System;

    /// <summary>
    /// Represents a <see cref="EventArgs"/> type that encapsulates an invokation that requests closing a dialog.
    /// </summary>
    public class CloseRequestEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CloseRequestEventArgs"/> class.
        /// </summary>
        internal CloseRequestEventArgs(Nullable<bool> result)
        {
            // Null means the dialog closed without an explicit accept or cancel, as with WPF's
            // nullable DialogResult. The constructor is internal, so only this assembly creates
            // these arguments.
            this.Result = result;
        }

        /// <summary>
        /// Gets the dialog's dialog result value that indicates whether the window was accepted or canceled. The dialog result as nullable value is returned when the dialog is closed.
        /// </summary>
        public Nullable<bool> Result { get; private set; }
    }
}
