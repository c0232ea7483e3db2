namespace Valrozo.Infrastructure
{
    /// <summary>
    /// The IWaitService interface defines a set of methods for wait service.
    /// </summary>
    public interface IWaitService
    {
        /// <summary>
        /// Disables wait state.
        /// </summary>
        void DisableWaitState();

        /// <summary>
        /// Enables wait state.
        /// </summary>
        void EnableWaitState();
    }
}
