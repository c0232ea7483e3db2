/*
 * Declares logging of a typed entry, from either a text message or an exception.
 */
using System;

namespace Valrozo.Infrastructure
{
    public interface ILoggerService
    {
        void Log(LogType logType, string logEntry);

        void Log(LogType logType, Exception ex);
    }
}
