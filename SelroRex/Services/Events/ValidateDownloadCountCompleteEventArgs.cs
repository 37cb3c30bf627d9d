/*
 * Completion data for a download-count check on one driver: the outcome, the driver's Guid and any
 * exception raised.
 */
using System;

namespace SelroRex.Services.Events
{
    public class ValidateDownloadCountCompleteEventArgs : EventArgs
    {
        public ValidateDownloadCountCompleteEventArgs() { }
        /// <summary>
        /// Same shape as the download completion arguments, but raised for the count check rather
        /// than the download itself.
        /// </summary>
        public ValidateDownloadCountCompleteEventArgs(bool isValid, Guid driverGuid, Exception exception):this()
        {
            IsValid = isValid;
            DriverGuid = driverGuid;
            Exception = exception;
        }

        public bool IsValid { get; private set; }
        public Guid DriverGuid { get; private set; }
        public Exception Exception { get; private set; }
    }
}
