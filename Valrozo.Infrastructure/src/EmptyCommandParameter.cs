namespace Valrozo.Infrastructure
{
    /// <summary>
    /// Represents an empty command parameter.
    /// </summary>
    public class EmptyCommandParameter
    {
        #region Public Properties

        /// <summary>
        /// Gets an empty instance.
        /// </summary>
        /// <value>The empty instance.</value>
        public static EmptyCommandParameter Empty
        {
            get
            {
                // Each access creates a new instance, so two Empty values are never the same
                // reference.
                return new EmptyCommandParameter();
            }
        }

        #endregion
    }
}
