using SyteVia.API.Services.Proxies;
using SyteVia.API.Types;

namespace SyteVia.API.Services.ClientRetry
{
    /// <summary>
    /// Client of the driver service: which devices of a scanned machine have a newer driver.
    /// </summary>
    public class DriverServiceClientRetry : ClientRetryBase<DriverService>
    {
        /// <summary>
        /// Call keys the retry count by this delegate's type, so every client method needs a
        /// delegate type of its own.
        /// </summary>
        private delegate MachineData GetDriverUpdatesDelegate(string apiKey, string userToken, string machineToken, MachineData machine);

        /// <summary>
        /// Creates a client of the driver service.
        /// </summary>
        public static DriverServiceClientRetry CreateDriverService()
        {
            return new DriverServiceClientRetry();
        }

        /// <summary>
        /// Returns the machine with each device that has a newer catalog driver marked with it (Device.DriverUpdateValues).
        /// </summary>
        public MachineData GetDriverUpdates(string apiKey, string userToken, string machineToken, MachineData machine)
        {
            // The arguments are also passed separately, so a retry handler can call the method
            // again with the same values.
            return (MachineData)Call(new GetDriverUpdatesDelegate(GetDriverUpdates),
                () => Proxy.GetDriverUpdates(apiKey, userToken, machineToken, machine), apiKey, userToken, machineToken, machine);
        }
    }
}
