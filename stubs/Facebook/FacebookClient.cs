// Stand-in for the Facebook C# SDK (Facebook 5.x, not served by NuGet): the Graph API client, called members only.
// It asks the stand-in server (stubs/server/FacebookService.cs) at the appSetting "FacebookUrl"
// (default http://127.0.0.1:8731/facebook/) and reads its JSON answers.
using System;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Runtime.Serialization.Json;
using System.Xml;
using System.Xml.Linq;

namespace Facebook
{
    /// <summary>
    /// Reads Graph API objects with an access token.
    /// </summary>
    public class FacebookClient
    {
        private readonly string _accessToken;

        /// <summary>
        /// Initializes a new instance of the <see cref="FacebookClient"/> class.
        /// </summary>
        /// <param name="accessToken">The access token of the signed-in user.</param>
        public FacebookClient(string accessToken)
        {
            _accessToken = accessToken;
        }

        /// <summary>
        /// Gets the address of the Facebook stand-in, ending in a slash.
        /// </summary>
        internal static string GetBaseUrl()
        {
            return ConfigurationManager.AppSettings["FacebookUrl"] ?? "http://127.0.0.1:8731/facebook/";
        }

        /// <summary>
        /// Gets a Graph API object, e.g. "/me".
        /// </summary>
        /// <param name="path">The object's path.</param>
        /// <returns>The object's fields, as an IDictionary&lt;string, object&gt;.</returns>
        public object Get(string path)
        {
            using (var web = new WebClient())
            {
                var json = web.DownloadData(GetBaseUrl() + path.TrimStart('/') + "?access_token=" + Uri.EscapeDataString(_accessToken));
                using (var reader = JsonReaderWriterFactory.CreateJsonReader(json, XmlDictionaryReaderQuotas.Max))
                {
                    return XElement.Load(reader).Elements().ToDictionary(e => e.Name.LocalName, e => (object)e.Value);
                }
            }
        }
    }
}
