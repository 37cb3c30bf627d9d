// Stand-in for the Facebook C# SDK (Facebook 5.x, not served by NuGet): the OAuth result, called members only.
using System;
using System.Collections.Generic;

namespace Facebook
{
    /// <summary>
    /// The result of a Facebook login, read from the redirect address the login dialog ends on.
    /// </summary>
    public class FacebookOAuthResult
    {
        /// <summary>
        /// Gets the access token (empty when the login failed).
        /// </summary>
        public string AccessToken { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the login gave an access token.
        /// </summary>
        public bool IsSuccess
        {
            get { return !string.IsNullOrEmpty(AccessToken); }
        }

        /// <summary>
        /// Reads the result from a redirect address: access_token in its fragment (success) or error in its query or fragment.
        /// </summary>
        /// <param name="url">The address the browser went to.</param>
        /// <param name="result">The result, or null when the address carries none.</param>
        /// <returns>True when the address is a login redirect.</returns>
        public static bool TryParse(Uri url, out FacebookOAuthResult result)
        {
            var values = new Dictionary<string, string>();
            foreach (var part in (url.Query.TrimStart('?') + "&" + url.Fragment.TrimStart('#')).Split('&'))
            {
                var pair = part.Split(new[] { '=' }, 2);
                if (pair.Length == 2)
                    values[pair[0]] = Uri.UnescapeDataString(pair[1].Replace('+', ' '));
            }

            string accessToken;
            values.TryGetValue("access_token", out accessToken);
            result = (accessToken != null || values.ContainsKey("error")) ? new FacebookOAuthResult { AccessToken = accessToken } : null;
            return result != null;
        }
    }
}
