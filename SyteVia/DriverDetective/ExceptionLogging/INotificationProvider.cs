using System;

namespace SyteVia.DriverDetective.ExceptionLogging
{
    /// <summary>
    /// A destination of handled exceptions.
    /// </summary>
    public interface INotificationProvider
    {
        /// <summary>
        /// Reports an exception.
        /// </summary>
        void Notify(Exception ex, ExceptionTypes exceptionType, ExtendedPropertyCollection extendedProperties);

        /// <summary>
        /// Reports a log entry.
        /// </summary>
        void Notify(LogEntry logEntry);
    }
}
