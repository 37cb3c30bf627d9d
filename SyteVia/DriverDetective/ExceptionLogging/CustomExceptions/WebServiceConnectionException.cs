using System;

namespace SyteVia.DriverDetective.ExceptionLogging.CustomExceptions
{
    /// <summary>
    /// A failed connection to a web service.
    /// </summary>
    [Serializable]
    public class WebServiceConnectionException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WebServiceConnectionException"/> class.
        /// </summary>
        public WebServiceConnectionException(Exception innerException) : base(innerException.Message, innerException)
        {
        }
    }
}
