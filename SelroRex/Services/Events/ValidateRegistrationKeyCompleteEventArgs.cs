/*
 * Completion data for a registration-key check: whether the key was valid, the token it produced
 * and any exception raised.
 */
using System;

namespace SelroRex.Services.Events
{
    public class ValidateRegistrationKeyCompleteEventArgs : EventArgs
    {
        public ValidateRegistrationKeyCompleteEventArgs() { }
        /// <summary>
        /// The user token parameter is stored as RegistrationKey, and
        /// AuthenticateUserCompleteEventArgs reuses this constructor.
        /// </summary>
        public ValidateRegistrationKeyCompleteEventArgs(bool isValid, string userToken, Exception exception) : this()
        {
            IsValid = isValid;
            Exception = exception;
            RegistrationKey = userToken;
        }

        public bool IsValid { get; private set; }
        public Exception Exception { get; private set; }
        public string RegistrationKey { get; private set; }
    }
}
