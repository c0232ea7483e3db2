namespace Valrozo.Infrastructure.UI
{
    using System;
    using System.Diagnostics;

	/// <summary>
	/// This is a wrapper around the standard .NET EventLog object.
	/// </summary>
	public class WpfLoggerService : ILoggerService
	{
		/// <summary>
		/// Application Source.  Defaults to Cinch.
		/// </summary>
		private string eventSource = string.Empty;
		
        /// <summary>
        /// Initializes a new instance of the <see cref="WpfLoggerService"/> class.
        /// </summary>
		public WpfLoggerService()
		{
			// Default source name, used until a non-empty EventSource is assigned.
			this.eventSource = "Cinch";
		}

		/// <summary>
		/// Gets or sets the event source.
		/// </summary>
		/// <value>The event source.</value>
		public string EventSource
		{
			get 
			{
				return this.eventSource;
			}
			
			set
			{
				// Null or empty values are ignored, so the source name is never empty.
				if (!String.IsNullOrEmpty(value))
				{
					this.eventSource = value;
				}
			}
		}

        /// <summary>
        /// Logs to event log.
        /// </summary>
        /// <param name="logType">Type of the log.</param>
        /// <param name="logEntry">The log entry.</param>
        public void Log(LogType logType, string logEntry)
		{
			// Every write first makes sure the source is registered under the Application log.
			this.CreateLogSource();
			EventLog.WriteEntry(this.eventSource, logEntry, this.TranslateToEventLogEntryType(logType));
		}

        /// <summary>
        /// Logs the exception message to the event log.
        /// </summary>
        /// <param name="logType">Type of the log.</param>
        /// <param name="ex">The ex.</param>
        public void Log(LogType logType, Exception ex)
		{
			this.CreateLogSource();
			EventLog.WriteEntry(this.eventSource, (ex.Message.ToString()) ?? string.Empty, this.TranslateToEventLogEntryType(logType));
		}
		
		/// <summary>
		/// Creates the log source.
		/// </summary>
		private void CreateLogSource()
		{
			// Creating a source needs administrative rights. The failure is swallowed, so the
			// following WriteEntry can still throw if the source is missing.
			if (!EventLog.Exists(this.eventSource))
			{
				try
				{
					EventLog.CreateEventSource(this.eventSource, "Application");
				}
				catch
				{
					// Will happen if there is no rights to read the registry for exists.
				}
			}
		}
		
		/// <summary>
		/// Translates to type of the event log entry.
		/// </summary>
		/// <param name="logType">Type of the log.</param>
		/// <returns></returns>
		private EventLogEntryType TranslateToEventLogEntryType(LogType logType)
		{	
			switch (logType)
			{
				case LogType.Error:
					return EventLogEntryType.Error;
					
				case LogType.Information:
					return EventLogEntryType.Information;
					
				case LogType.SuccessAudit:
					return EventLogEntryType.SuccessAudit;
					
				case LogType.FailureAudit:
					return EventLogEntryType.FailureAudit;
					
				case LogType.Warning:
					return EventLogEntryType.Warning;
					
				// Unmapped log types are written as Information.
				default:
					return EventLogEntryType.Information;
			}
		}
	}
}
