/*
 * Holds the client configuration as a subclass of the base API config and registers it as the
 * process-wide singleton. The data file sits in the same folder as the executing assembly.
 * Instance calls Load the first time the shared base singleton is empty. Load tries the base
 * loader and falls back to a default-constructed instance if that fails; either way it marks the
 * result loaded and registers it. Most properties pass through to the base to attach XML names and
 * default metadata. Five properties declared here are copied in CopyFrom and handled in the custom
 * XML read and write hooks, whose element names must match.
 */
using System;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;

using SyteVia.Common;
using SyteVia.Common.Types;
using SyteVia.Common.Client;
using SyteVia.Common.Serialization;
using SyteVia.API.Configuration;

namespace SelroRex.Configuration
{
    [XmlRoot("config")]
    public sealed class CALNELIOConfig : APIConfig
    {
        /// <summary>
        /// One name serves two purposes: it builds the default load path below and is passed to
        /// both base constructors.
        /// </summary>
        private const string configFileName = "calnelio.config.dat";
        /// <summary>
        /// Resolved once, when the type is first used, from the executing assembly's location. A
        /// relative working directory therefore never changes which file the parameterless Load
        /// reads.
        /// </summary>
        private static readonly string configFullPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), configFileName);
      
        #region Instance

        /// <summary>
        /// Reads the singleton held by ClientStaticConfigBase. While that is null, Load runs and
        /// registers a new instance through SetAsSingletonInstance. The cast throws
        /// InvalidCastException if the registered instance is some other config type.
        /// </summary>
        public static CALNELIOConfig Instance
        {
            get
            {
                if (SyteVia.Common.Client.ClientStaticConfigBase.Instance == null)
                    Load();
                return (CALNELIOConfig)SyteVia.Common.Client.ClientStaticConfigBase.Instance;
            }
        }

        /// <summary>
        /// Default-path overload that Instance uses.
        /// </summary>
        private static CALNELIOConfig Load()
        {
            return Load(configFullPath);
        }

        /// <summary>
        /// Load config from a file, else create new instance with defaults 
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static CALNELIOConfig Load(string path)
        {
            CALNELIOConfig config = null;

            if (config == null)
            {
                // Any exception from the base loader goes to ExceptionUtility under the "Other"
                // category and is not rethrown. config then stays null, so the default instance
                // below is used.
                try
                {
                    config = ClientConfigBase.Load<CALNELIOConfig>(path);
                }
                catch (Exception exc)
                {
                    ExceptionUtility.HandleException(exc, "Other");
                }
            }

            // A null from either source, the loader returning null or a caught exception, produces
            // an instance from the private constructor, which carries only the file name.
            if (config == null)
            {
                config = new CALNELIOConfig();
            }

            // Both steps run for loaded and default instances alike. Every call to Load therefore
            // replaces the shared singleton, and calling Load(path) with another path changes what
            // Instance returns.
            config.IsLoaded = true;
            config.SetAsSingletonInstance();

            return config;
        }

        /// <summary>
        /// Create a new instance with defaults 
        /// </summary>
        /// <param name="distributorName"></param>
        /// <param name="productName"></param>
        /// <returns></returns>
        public static CALNELIOConfig CreateInstance(string distributorName, string productName)
        {
            // Delegates to the generic CreateInstance inherited from the base, with this type as
            // the type argument.
            return CreateInstance<CALNELIOConfig>(distributorName, productName);
        }

        #endregion
        #region Constructors

        /// <summary>
        /// Passes the two names together with this type's data file name to the base.
        /// </summary>
        public CALNELIOConfig(string distributorName, string productName) : base(distributorName, productName, configFileName)
        {
        }

        /// <summary>
        /// Parameterless constructor that Load uses for the default fallback; it gives the base
        /// only the file name.
        /// </summary>
        private CALNELIOConfig() : base(configFileName)
        {
        }

        #endregion
        #region Properties

        /// <summary>
        /// The overrides in this region keep the base value unchanged. They exist to attach the XML
        /// element name and the DefaultValue metadata. DefaultValue does not assign the value;
        /// serializers and designers only read it.
        /// </summary>
        [XmlElement("distributorName")]
        [System.ComponentModel.DefaultValue("SelroRex")]
        public override string DistributorName
        {
            get { return base.DistributorName; }
            set {base.DistributorName = value; }
        }

        [XmlElement("productName")]
        [System.ComponentModel.DefaultValue("SelroRex")]
        public override string ProductName
        {
            get { return base.ProductName; }
            set {base.ProductName = value; }
        }

        [XmlElement("distributorURL")]
        [System.ComponentModel.DefaultValue("http://www.selrorex.com")]
        public override string DistributorURL
        {
            get { return base.DistributorURL; }
            set {base.DistributorURL = value; }
        }

        [XmlElement("publisherName")]
        [System.ComponentModel.DefaultValue("SelroRex")]
        public override string PublisherName
        {
            get { return base.PublisherName; }
            set {base.PublisherName = value; }
        }

        [XmlElement("productDownloadURL")]
        [System.ComponentModel.DefaultValue("http://www.selrorex.com/downloadselrorex.aspx")]
        public override string ProductDownloadURL
        {
            get { return base.ProductDownloadURL; }
            set { base.ProductDownloadURL = value; }
        }

        [XmlElement("supportEmail")]
        [System.ComponentModel.DefaultValue("support@selrorex.com")]
        public override string SupportEmail
        {
            get { return base.SupportEmail; }
            set { base.SupportEmail = value; }
        }

        [XmlElement("helpFileName")]
        [System.ComponentModel.DefaultValue("SelroRex")]
        public override string HelpFileName
        {
            get { return base.HelpFileName; }
            set { base.HelpFileName = value; }
        }

        [XmlElement("processName")]
        [System.ComponentModel.DefaultValue("SelroRex.Client")]
        public override string ProcessName
        {
            get { return base.ProcessName; }
            set { base.ProcessName = value; }
        }

        [XmlElement("manifestURL")]
        [System.ComponentModel.DefaultValue("http://downloads.selrorex.com/SelroRex/SmartClient/manifest.xml")]
        public override string ManifestURL
        {
            get { return base.ManifestURL; }
            set { base.ManifestURL = value; }
        }

        [XmlElement("manifestApplicationID")]
        [System.ComponentModel.DefaultValue("{00000000-0000-0000-0000-000000000000}")]
        public override string ManifestApplicationID
        {
            get { return base.ManifestApplicationID; }
            set { base.ManifestApplicationID = value; }
        }

        [XmlElement("licenseFileName")]
        [System.ComponentModel.DefaultValue("calnelio.lic")]
        public override string LicenseFileName
        {
            // Unlike the other overrides, the getter passes the base value through
            // SafeValue.String, with the same file name that DefaultValue declares as the second
            // argument.
            get { return SafeValue.String(base.LicenseFileName, "calnelio.lic"); }
            set { base.LicenseFileName = value; }
        }

        [XmlElement("apiKey")]
        [System.ComponentModel.DefaultValue("YOUR_API_KEY")]
        public override string APIKey
        {
            get { return base.APIKey; }
            set { base.APIKey = value; }
        }

        /// <summary>
        /// Starts null. It is filled only by the setter, the XML reader or CopyFrom, since
        /// DefaultValue does not initialize it.
        /// </summary>
        string _trackingQS;
        /// <summary>
        /// The query string of tracking parameters set by the creative publisher
        /// </summary>
        [XmlElement("trackingQS")]
        [System.ComponentModel.DefaultValue("?whitelabel=selrorex&amp;utm_source=ddloc&amp;utm_medium=en-US&amp;utm_campaign=ddtracking")]
        public string TrackingQS
        {
            get { return _trackingQS; }
            set { _trackingQS = value; }
        }

        /// <summary>
        /// Starts at 0, which matches the declared default. A file without a scanDelay element
        /// leaves it at 0.
        /// </summary>
        int _scanDelay = 0;
        /// <summary>
        /// The delay in ms before scanning
        /// </summary>
        [XmlElement("scanDelay")]
        [System.ComponentModel.DefaultValue(0)]
        public int ScanDelay
        {
            get { return _scanDelay; }
            set { _scanDelay = value; }
        }


        /// <summary>
        /// Starts as an empty string, whereas the advertiser and premium fields below start null.
        /// </summary>
        string _driverLandingPageUrl = "";
        /// <summary>
        /// The Driver Landing page Url
        /// </summary>
        [XmlElement("driverLandingPageUrl")]
        [System.ComponentModel.DefaultValue("http://www.selrorex.com/driver.aspx?d={0}")]
        public string DriverLandingPageUrl
        {
            get { return _driverLandingPageUrl; }
            set { _driverLandingPageUrl = value; }
        }

        string _advertiserUrl;
        /// <summary>
        /// The Advertiser page Url
        /// </summary>
        [XmlElement("advertiserUrl")]
        [System.ComponentModel.DefaultValue("http://www.selrorex.com/advertiser.aspx")]
        public string AdvertiserUrl
        {
            get { return _advertiserUrl; }
            set { _advertiserUrl = value; }
        }

        string _premiumUpgradeUrl;
        /// <summary>
        /// The Premium Upgrade page Url
        /// </summary>
        [XmlElement("premiumUpgradeUrl")]
        [System.ComponentModel.DefaultValue("http://www.selrorex.com/premiumUpgrade.aspx")]
        public string PremiumUpgradeUrl
        {
            get { return _premiumUpgradeUrl; }
            set { _premiumUpgradeUrl = value; }
        }
        #endregion
        #region Cloneable

        /// <summary>
        /// The base copy runs for any source. The five properties declared here are copied only
        /// when the source is also this type, so any other config type contributes only base
        /// values.
        /// </summary>
        public override void CopyFrom(ICloneable o, CloneParameters parameters)
        {
            base.CopyFrom(o);

            if (o is CALNELIOConfig)
            {
                CALNELIOConfig config = (CALNELIOConfig)o;
                this.TrackingQS = config.TrackingQS;
                this.ScanDelay = config.ScanDelay;
                this.DriverLandingPageUrl = config.DriverLandingPageUrl;
                this.AdvertiserUrl = config.AdvertiserUrl;
                this.PremiumUpgradeUrl = config.PremiumUpgradeUrl;
            }
        }

        #endregion

        #region Xml Serialization

        /// <summary>
        /// Dispatches on the current element's local name. The five elements declared here are read
        /// into their properties, and every other name goes to the base so inherited settings still
        /// load.
        /// </summary>
        protected override void ReadXmlItem(XmlReaderHelper helper)
        {
            switch (helper.LocalName)
            {
                case "trackingQS":
                    this.TrackingQS = helper.ReadElementAsString();
                    break;
                case "scanDelay":
                    // scanDelay is read as an integer, unlike the other four elements, which are
                    // read as strings.
                    this.ScanDelay = helper.ReadElementAsInt();
                    break;
                case "driverLandingPageUrl":
                    this.DriverLandingPageUrl = helper.ReadElementAsString();
                    break;
                case "advertiserUrl":
                    this.AdvertiserUrl = helper.ReadElementAsString();
                    break;
                case "premiumUpgradeUrl":
                    this.PremiumUpgradeUrl = helper.ReadElementAsString();
                    break;
                default:
                    base.ReadXmlItem(helper);
                    break;
            }
        }

        /// <summary>
        /// Base elements are written first, then the five declared here. Each name written must
        /// match a case in ReadXmlItem, or that value would not come back when the file is read.
        /// </summary>
        protected override void WriteXmlElements(XmlWriterHelper helper)
        {
            base.WriteXmlElements(helper);

            helper.WriteElement("trackingQS", this.TrackingQS);
            helper.WriteElement("scanDelay", this.ScanDelay);
            helper.WriteElement("driverLandingPageUrl", this.DriverLandingPageUrl);
            helper.WriteElement("advertiserUrl", this.AdvertiserUrl);
            helper.WriteElement("premiumUpgradeUrl", this.PremiumUpgradeUrl);
        }
        #endregion
    }
}
