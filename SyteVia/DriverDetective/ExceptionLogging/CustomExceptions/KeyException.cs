using System;

namespace SyteVia.DriverDetective.ExceptionLogging.CustomExceptions
{
    /// <summary>
    /// A registration key refused by the server, with its fault code.
    /// </summary>
    [Serializable]
    public class KeyException : Exception
    {
        /// <summary>
        /// The reasons a key is refused.
        /// </summary>
        public enum FaultCodes
        {
            /// <summary>
            /// None is 0, the default value of this enum, so an unset fault code reads as no
            /// reason.
            /// </summary>
            None = 0,
            KeyInvalid = 1,
            KeyExpired = 2,
            ExceedConcurrent = 3,
            MaxActivations = 4,
            KeyNotActivated = 5
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="KeyException"/> class.
        /// </summary>
        public KeyException(string message, FaultCodes faultCode) : base(message)
        {
            // Set only here. The private setter keeps the code fixed after construction.
            FaultCode = faultCode;
        }

        /// <summary>
        /// Gets the fault code.
        /// </summary>
        public FaultCodes FaultCode { get; private set; }
    }
}
