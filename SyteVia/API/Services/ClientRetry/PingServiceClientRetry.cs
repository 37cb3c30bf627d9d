using SyteVia.API.Services.Proxies;

namespace SyteVia.API.Services.ClientRetry
{
    /// <summary>
    /// Client of the ping service.
    /// </summary>
    public class PingServiceClientRetry : ClientRetryBase<PingService>
    {
        /// <summary>
        /// Its type is the retry-count key for Ping.
        /// </summary>
        private delegate bool PingDelegate();

        /// <summary>
        /// Creates a client of the ping service.
        /// </summary>
        public static PingServiceClientRetry CreatePingService()
        {
            return new PingServiceClientRetry();
        }

        /// <summary>
        /// True when the service answers.
        /// </summary>
        public bool Ping()
        {
            // A retry must return a bool; the unboxing cast throws on anything else, including
            // null.
            return (bool)Call(new PingDelegate(Ping), () => Proxy.Ping());
        }
    }
}
