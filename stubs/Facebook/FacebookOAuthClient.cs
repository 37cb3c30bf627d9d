// Stand-in for the Facebook C# SDK (Facebook 5.x, not served by NuGet): the OAuth client, called members only.
// The login dialog it points at is the stand-in server's (stubs/server/FacebookService.cs).
using System;
using System.Collections.Generic;
using System.Text;

namespace Facebook
{
    /// <summary>
    /// Builds the address of the Facebook login dialog.
    /// </summary>
    public class FacebookOAuthClient
    {
        /// <summary>
        /// Gets or sets the application ID sent as client_id.
        /// </summary>
        public string AppId { get; set; }

        /// <summary>
        /// Gets the login dialog address with the application ID and the parameters in its query.
        /// </summary>
        /// <param name="parameters">The OAuth parameters (response_type, redirect_uri, scope, ...).</param>
        /// <returns>The login address.</returns>
        public Uri GetLoginUrl(IDictionary<string, object> parameters)
        {
            var query = new StringBuilder("client_id=").Append(Uri.EscapeDataString(AppId ?? string.Empty));
            foreach (var parameter in parameters)
            {
                query.Append('&').Append(Uri.EscapeDataString(parameter.Key)).Append('=')
                    .Append(Uri.EscapeDataString(Convert.ToString(parameter.Value)));
            }

            return new Uri(FacebookClient.GetBaseUrl() + "dialog/oauth?" + query);
        }
    }
}
