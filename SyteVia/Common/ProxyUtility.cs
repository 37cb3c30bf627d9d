namespace SyteVia.Common
{
    using System.Net;
    using System.Net.Sockets;
    using SyteVia.API.Services.Proxies;
    using SyteVia.Common.Client;

    /// <summary>
    /// Sets the proxy server the program's web requests go through and checks the services can be reached with it.
    /// </summary>
    public static class ProxyUtility
    {
        /// <summary>
        /// Makes the proxy server at the address (host:port) the default one, or the system's proxy when the address is
        /// empty, then checks the connection: the proxy server must answer and the ping service must answer through it.
        /// </summary>
        /// <param name="address">The proxy server (host:port), or empty for the system's proxy.</param>
        /// <param name="credentials">The credentials for the proxy server, or null.</param>
        /// <returns><c>true</c> when the ping service answered.</returns>
        /// <exception cref="WebException">The proxy server or the service could not be reached.</exception>
        public static bool SetDefaultProxy(string address, ICredentials credentials)
        {
            // No proxy server is tried here; the ping below is the only check of the system's
            // proxy.
            if (string.IsNullOrEmpty(address))
            {
                WebRequest.DefaultWebProxy = WebRequest.GetSystemWebProxy();
            }
            else
            {
                WebProxy proxy = new WebProxy(address) { Credentials = credentials };
                // The default proxy is replaced before any check, so it stays set even when the
                // checks below throw.
                WebRequest.DefaultWebProxy = proxy;

                // Requests to this machine bypass any proxy, so the proxy server itself is tried as well.
                try
                {
                    using (TcpClient client = new TcpClient())
                    {
                        // Only a TCP connection is opened and closed at once; the credentials are
                        // not tried here.
                        client.Connect(proxy.Address.Host, proxy.Address.Port);
                    }
                }
                catch (SocketException exception)
                {
                    // Wrapped so callers catch one WebException type for both the proxy server and
                    // the ping.
                    throw new WebException("The proxy server " + address + " could not be reached.", exception, WebExceptionStatus.ConnectFailure, null);
                }
            }

            using (PingService pingService = new PingService())
            {
                return pingService.Ping();
            }
        }

        /// <summary>
        /// Applies the user's proxy settings: the proxy server when they are active, else the system's proxy
        /// (see <see cref="SetDefaultProxy"/>).
        /// </summary>
        /// <param name="proxySettings">The proxy settings.</param>
        /// <returns><c>true</c> when the ping service answered.</returns>
        /// <exception cref="WebException">The proxy server or the service could not be reached.</exception>
        public static bool SetProxy(ProxySettings proxySettings)
        {
            // Missing or inactive settings fall back to the system's proxy, which is still pinged.
            if (proxySettings == null || !proxySettings.IsActive)
            {
                return SetDefaultProxy(string.Empty, null);
            }

            // An empty user name means no credentials, and the password is then ignored.
            ICredentials credentials = string.IsNullOrEmpty(proxySettings.UserName) ? null : new NetworkCredential(proxySettings.UserName, proxySettings.Password);

            // Address and Port are joined, e.g. "proxy" and 8080 give "proxy:8080".
            return SetDefaultProxy(proxySettings.Address + ":" + proxySettings.Port, credentials);
        }
    }
}
