using System;
namespace Valrozo.Infrastructure
{
    /// <summary>
    /// Represents the event args containing information about a completed UI event.
    /// </summary>
    public class UICompletedEventArgs : EventArgs
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets the result.
        /// </summary>
        /// <value>The result.</value>
        public bool? Result
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the state.
        /// </summary>
        /// <value>The state.</value>
        public object State
        {
            get;
            set;
        }

        #endregion
    }
}
