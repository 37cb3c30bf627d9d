using System;

namespace SyteVia.DriverDetective.ExceptionLogging.CustomExceptions
{
    /// <summary>
    /// The application must be updated before it can go on.
    /// </summary>
    [Serializable]
    public class ApplicationUpdateRequiredException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ApplicationUpdateRequiredException"/> class.
        /// </summary>
        public ApplicationUpdateRequiredException() : base("An application update is required.")
        {
        }

        /// <summary>
        /// Initializes a new instance for an inner exception.
        /// </summary>
        public ApplicationUpdateRequiredException(Exception innerException) : base("An application update is required.", innerException)
        {
        }
    }
}
