using SyteVia.API.Services.Proxies;
using SyteVia.API.Types;

namespace SyteVia.API.Services.ClientRetry
{
    /// <summary>
    /// Client of the manufacturer service: machine heuristics and the manufacturer / product line / model lists.
    /// </summary>
    public class ManufacturerServiceClientRetry : ClientRetryBase<ManufacturerService>
    {
        #region Delegate Definitions
        /// <summary>
        /// One delegate type per method: Call keys the retry count by the delegate's type, so two
        /// methods sharing a type would share a count.
        /// </summary>
        private delegate MachineHeuristics GetMachineHeuristicsDelegate(string apiKey, string userToken, string machineToken, string manufacturer, string model);
        private delegate MachineHeuristicsData[] GetManufacturersDelegate();
        private delegate MachineHeuristicsData[] GetProductLinesDelegate(int manufacturerID);
        private delegate MachineHeuristicsData[] GetModelsDelegate(int productLineID);
        #endregion

        /// <summary>
        /// Creates a client of the manufacturer service.
        /// </summary>
        public static ManufacturerServiceClientRetry CreateManufacturerService()
        {
            return new ManufacturerServiceClientRetry();
        }

        /// <summary>
        /// Matches a machine's manufacturer and model against the catalog.
        /// </summary>
        public MachineHeuristics GetMachineHeuristics(string apiKey, string userToken, string machineToken, string manufacturer, string model)
        {
            // The arguments go in the order of the method's parameters, so a retry handler can
            // call the delegate with the list as it stands.
            return (MachineHeuristics)Call(new GetMachineHeuristicsDelegate(GetMachineHeuristics),
                () => Proxy.GetMachineHeuristics(apiKey, userToken, machineToken, manufacturer, model), apiKey, userToken, machineToken, manufacturer, model);
        }

        /// <summary>
        /// The catalog's manufacturers.
        /// </summary>
        public MachineHeuristicsData[] GetManufacturers()
        {
            // No arguments follow, so a retry handler gets an empty list.
            return (MachineHeuristicsData[])Call(new GetManufacturersDelegate(GetManufacturers), () => Proxy.GetManufacturers());
        }

        /// <summary>
        /// The product lines of a manufacturer.
        /// </summary>
        public MachineHeuristicsData[] GetProductLines(int manufacturerID)
        {
            // The ID is boxed into the argument list that the retry handler receives.
            return (MachineHeuristicsData[])Call(new GetProductLinesDelegate(GetProductLines), () => Proxy.GetProductLines(manufacturerID), manufacturerID);
        }

        /// <summary>
        /// The models of a product line.
        /// </summary>
        public MachineHeuristicsData[] GetModels(int productLineID)
        {
            // Same pattern as GetProductLines; only the delegate type and the ID differ.
            return (MachineHeuristicsData[])Call(new GetModelsDelegate(GetModels), () => Proxy.GetModels(productLineID), productLineID);
        }
    }
}
