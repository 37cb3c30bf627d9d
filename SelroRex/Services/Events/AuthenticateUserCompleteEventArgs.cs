/*
 * Completion data for a user authentication call: it carries the registration-key result from its
 * base class plus the email that was authenticated.
 */
using System;

namespace SelroRex.Services.Events
{
    public class AuthenticateUserCompleteEventArgs : ValidateRegistrationKeyCompleteEventArgs
    {
        public AuthenticateUserCompleteEventArgs() { }
        /// <summary>
        /// The user token goes to the base constructor, which stores it as RegistrationKey.
        /// </summary>
        public AuthenticateUserCompleteEventArgs(bool isValid, string userToken, string email, Exception exception)
            : base(isValid, userToken, exception)
        {
            Email = email;
        }

        public string Email { get; private set; }
    }
}
