/*
 * Three SOAP proxies, one each for the driver, manufacturer and ping services, built on
 * SoapHttpClientProtocol. Each one sets its endpoint Url from the application settings in its
 * constructor. Each method makes one document/literal wrapped call through Invoke, passing its
 * arguments in signature order, and casts the first element of the response array to its return
 * type. ClientRetryBase creates these proxies through its new() constraint and routes every call
 * through its Call method.
 */
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using SyteVia.API.Types;

namespace SyteVia.API.Services.Proxies
{
    /// <summary>
    /// SOAP proxy of the driver service.
    /// </summary>
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [WebServiceBinding(Name = "DriverServiceSoap", Namespace = "http://api.sytevia.types/2010/9")]
    public class DriverService : SoapHttpClientProtocol
    {
        /// <summary>
        /// ClientRetryBase's new() constraint needs this parameterless constructor, and every
        /// client gets its proxy through it, so this is where the endpoint is chosen.
        /// </summary>
        public DriverService()
        {
            // ClientRetryBase turns this Url into a Uri and stores it in the exception data when a
            // call fails, so the setting has to hold an absolute address.
            Url = Properties.Settings.Default.SyteVia_API_DriverService;
        }

        /// <summary>
        /// Returns the machine with each device that has a newer catalog driver marked with it.
        /// </summary>
        [SoapDocumentMethod("http://api.sytevia.types/2010/9/GetDriverUpdates", RequestNamespace = "http://api.sytevia.types/2010/9", ResponseNamespace = "http://api.sytevia.types/2010/9", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public MachineData GetDriverUpdates(string apiKey, string userToken, string machineToken, MachineData machine)
        {
            // Invoke matches the object array to the web method's parameters by position, so the
            // array must follow the signature order. Element 0 of the returned array holds the
            // method's return value.
            return (MachineData)Invoke("GetDriverUpdates", new object[] { apiKey, userToken, machineToken, machine })[0];
        }
    }

    /// <summary>
    /// SOAP proxy of the manufacturer service.
    /// </summary>
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [WebServiceBinding(Name = "ManufacturerServiceSoap", Namespace = "http://api.sytevia.types/2010/9")]
    public class ManufacturerService : SoapHttpClientProtocol
    {
        public ManufacturerService()
        {
            // Each service has its own settings entry, so the three endpoints can point at
            // different hosts.
            Url = Properties.Settings.Default.SyteVia_API_ManufacturerService;
        }

        /// <summary>
        /// Matches a machine's manufacturer and model against the catalog.
        /// </summary>
        [SoapDocumentMethod("http://api.sytevia.types/2010/9/GetMachineHeuristics", RequestNamespace = "http://api.sytevia.types/2010/9", ResponseNamespace = "http://api.sytevia.types/2010/9", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public MachineHeuristics GetMachineHeuristics(string apiKey, string userToken, string machineToken, string manufacturer, string model)
        {
            // The five values are sent as given, in signature order; matching them against the
            // catalog happens on the service side.
            return (MachineHeuristics)Invoke("GetMachineHeuristics", new object[] { apiKey, userToken, machineToken, manufacturer, model })[0];
        }

        /// <summary>
        /// The catalog's manufacturers.
        /// </summary>
        [SoapDocumentMethod("http://api.sytevia.types/2010/9/GetManufacturers", RequestNamespace = "http://api.sytevia.types/2010/9", ResponseNamespace = "http://api.sytevia.types/2010/9", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public MachineHeuristicsData[] GetManufacturers()
        {
            // An empty array sends a request with no parameters, because this call takes none.
            return (MachineHeuristicsData[])Invoke("GetManufacturers", new object[0])[0];
        }

        /// <summary>
        /// The product lines of a manufacturer.
        /// </summary>
        [SoapDocumentMethod("http://api.sytevia.types/2010/9/GetProductLines", RequestNamespace = "http://api.sytevia.types/2010/9", ResponseNamespace = "http://api.sytevia.types/2010/9", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public MachineHeuristicsData[] GetProductLines(int manufacturerID)
        {
            // The ID is sent unchanged. ClientRetryBase keeps the same value in its argument list,
            // so a retry can repeat the call.
            return (MachineHeuristicsData[])Invoke("GetProductLines", new object[] { manufacturerID })[0];
        }

        /// <summary>
        /// The models of a product line.
        /// </summary>
        [SoapDocumentMethod("http://api.sytevia.types/2010/9/GetModels", RequestNamespace = "http://api.sytevia.types/2010/9", ResponseNamespace = "http://api.sytevia.types/2010/9", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public MachineHeuristicsData[] GetModels(int productLineID)
        {
            return (MachineHeuristicsData[])Invoke("GetModels", new object[] { productLineID })[0];
        }
    }

    /// <summary>
    /// SOAP proxy of the ping service.
    /// </summary>
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [WebServiceBinding(Name = "PingServiceSoap", Namespace = "http://api.sytevia.types/2010/9")]
    public class PingService : SoapHttpClientProtocol
    {
        public PingService()
        {
            // Ping uses its own address, separate from the driver and manufacturer services.
            Url = Properties.Settings.Default.SyteVia_API_PingService;
        }

        /// <summary>
        /// True when the service answers.
        /// </summary>
        [SoapDocumentMethod("http://api.sytevia.types/2010/9/Ping", RequestNamespace = "http://api.sytevia.types/2010/9", ResponseNamespace = "http://api.sytevia.types/2010/9", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public bool Ping()
        {
            // The first response element is unboxed to bool here. ClientRetryBase's Call boxes it
            // back to object, and PingServiceClientRetry casts it to bool again.
            return (bool)Invoke("Ping", new object[0])[0];
        }
    }
}
