using System;

namespace SyteVia.DriverDetective.ExceptionLogging.CustomExceptions
{
    /// <summary>
    /// A Windows handle that could not be obtained.
    /// </summary>
    [Serializable]
    public class InvalidHandleException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InvalidHandleException"/> class.
        /// </summary>
        public InvalidHandleException(ExceptionTypes exceptionType, string message) : base(message)
        {
            // The category is whatever the caller passes; nothing here ties it to InvalidHandle,
            // so any ExceptionTypes value is kept.
            ExceptionType = exceptionType;
        }

        /// <summary>
        /// Gets the exception type.
        /// </summary>
        public ExceptionTypes ExceptionType { get; private set; }
    }
}
