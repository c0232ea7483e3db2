namespace Valrozo.Infrastructure
{
    /// <summary>
    /// Specifies the event type of an entry in the log.
    /// </summary>
    public enum LogType
    {
        /// <summary>
        /// Severity and audit categories for entries written through ILoggerService.
        /// </summary>
        Error,
        Warning,
        FailureAudit,
        SuccessAudit,
        Information
    }
}
