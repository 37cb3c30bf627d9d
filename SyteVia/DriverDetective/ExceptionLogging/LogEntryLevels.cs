namespace SyteVia.DriverDetective.ExceptionLogging
{
    /// <summary>
    /// The level of a log entry.
    /// </summary>
    public enum LogEntryLevels
    {
        /// <summary>
        /// Information is 0, the default value of an unset field of this type.
        /// </summary>
        Information = 0,
        Error = 1
    }
}
