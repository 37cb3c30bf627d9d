namespace SyteVia.DriverDetective.ExceptionLogging
{
    /// <summary>
    /// The kinds of handled exceptions; the value is a log entry's event id.
    /// </summary>
    public enum ExceptionTypes
    {
        /// <summary>
        /// LogEntry stores these numbers as event ids and turns them back into names, so
        /// renumbering changes the meaning of logged entries.
        /// </summary>
        Other = 0,
        Client = 1,
        WebServiceConnectionError = 2,
        LoggingWriteError = 3,
        InvalidHandle = 4
    }
}
