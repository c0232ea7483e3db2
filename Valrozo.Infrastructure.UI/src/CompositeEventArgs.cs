namespace Valrozo.Infrastructure.UI
{
    /// <summary>
    /// Composite event arguments.
    /// </summary>
    public class CompositeEventArgs
    {
        /// <summary>
        /// Gets the empty.
        /// </summary>
        /// <value>
        /// The empty.
        /// </value>
        public static CompositeEventArgs Empty
        {
            // Returns a new instance on each read, not a shared one.
            get
            {
                return new CompositeEventArgs();
            }
        }
    }
}
