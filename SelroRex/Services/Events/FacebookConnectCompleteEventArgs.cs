/*
 * Completion data for a Facebook connect call: the resulting token and any exception raised.
 */
using System;

namespace SelroRex.Services.Events
{
    public class FacebookConnectCompleteEventArgs : EventArgs
    {
        public FacebookConnectCompleteEventArgs() {}

        /// <summary>
        /// The user token passed in is exposed as RegistrationKey, so handlers read the token from
        /// that property.
        /// </summary>
        public FacebookConnectCompleteEventArgs(string userToken, Exception exception):this()
        {
            Exception = exception;
            RegistrationKey = userToken;
        }

        public Exception Exception { get; private set; }
        public string RegistrationKey { get; private set; }
    }
}
