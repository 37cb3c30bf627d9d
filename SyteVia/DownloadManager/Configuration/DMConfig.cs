using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using SyteVia.API.Configuration;
using SyteVia.Common;
using SyteVia.Common.Client;
using SyteVia.Common.Serialization;
using SyteVia.Common.Types;


namespace SyteVia.DownloadManager.Configuration
{
    /// <summary>
    /// Singleton class that represents the configuration information for the download manager application.
    /// </summary>
    [XmlRoot(ElementName = "config")]
    public sealed class DMConfig : APIConfig
    {
        /// <summary>
        /// The file is kept beside the executing assembly (see the static constructor), not in a
        /// per-user folder.
        /// </summary>
        private const string DEFAULT_FILE_NAME = @"dm.config.dat";

        /// <summary>
        /// The full filename (including path) where the configuration data is stored for the application
        /// </summary>
        private static readonly string ConfigurationFilePath;

        static DMConfig()
        {
            // This is resolved once per process. Moving the assembly moves the config file it
            // reads.
            ConfigurationFilePath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), DEFAULT_FILE_NAME);
        }


        #region Singleton Implementation

        /// <summary>
        /// Gets the singleton instance of this class.
        /// </summary>
        public static new DMConfig Instance
        {
            // This is a lazy load. The first read loads the file, and Load registers the result
            // through SetAsSingletonInstance, which is what this getter reads back.
            get
            {
                if (ClientStaticConfigBase.Instance == null)
                    LoadInstance();

                // The cast throws InvalidCastException if another config type was registered as
                // the shared instance first.
                return (DMConfig) ClientStaticConfigBase.Instance;
            }
        }

        /// <summary>
        /// Loads the singleton instance of this class.
        /// </summary>
        private static DMConfig LoadInstance()
        {
            // Instance ignores the return value. It relies on Load registering the singleton as a
            // side effect.
            return Load(ConfigurationFilePath);
        }

        /// <summary>
        /// Attempts to load the configuration and populates its data from file; 
        /// otherwise, sets default values for the configuration.
        /// </summary>
        public static DMConfig Load(string path)
        {
            // A failed or empty read never leaves the caller without a config, because defaults
            // replace it below.
            DMConfig config = null;

            try
            {
                config = Load<DMConfig>(path);
            }
            catch (Exception e)
            {
                // The read error goes to the handler instead of propagating, so an unreadable file
                // yields a default config.
                ExceptionUtility.HandleException(e, "Other");
            }

            if (config == null)
                config = new DMConfig();

            // This is set for defaults too, so a config built without a file still counts as
            // loaded.
            config.IsLoaded = true;
            // Instance reads the object registered here.
            config.SetAsSingletonInstance();

            return config;
        }

        #endregion

        public static DMConfig CreateInstance(string distributorName, string productName)
        {
            return CreateInstance<DMConfig>(distributorName, productName);
        }

        public DMConfig(string distributorName, string productName) : base(distributorName, productName, DEFAULT_FILE_NAME) { }

        /// <summary>
        /// Load uses this when no file could be read. Only the file name is passed; distributor and
        /// product are left to the base.
        /// </summary>
        private DMConfig() : base(DEFAULT_FILE_NAME) { }
        
        /// <summary>
        /// Distributor name
        /// </summary>
        [XmlElement("distributorName")]
        [DefaultValue("Sample Vendor")]
        public override string DistributorName { get { return base.DistributorName; } set { base.DistributorName = value; } }

        /// <summary>
        /// DefaultValue only marks the default for serializers and designers; it does not assign
        /// the value.
        /// </summary>
        [XmlElement("productName")]
        [DefaultValue("Sample Vendor")]
        public override string ProductName { get { return base.ProductName; } set { base.ProductName = value; } }

        [XmlElement("distributorURL")]
        [DefaultValue("http://www.vendor.example")]
        public override string DistributorURL { get { return base.DistributorURL; } set { base.DistributorURL = value; } }

        [XmlElement("publisherName")]
        [DefaultValue("Sample Vendor")]
        public override string PublisherName { get { return base.PublisherName; } set { base.PublisherName = value; } }
        
        /// <summary>
        /// URL the product is downloaded from.
        /// </summary>
        [XmlElement("productDownloadURL")]
        [DefaultValue("http://downloads.maker.example/driverdetective/driverdetective.exe")]
        public override string ProductDownloadURL { get { return base.ProductDownloadURL; } set { base.ProductDownloadURL = value; } }

        [XmlElement("supportEmail")]
        [DefaultValue("support@vendor.example")]
        public override string SupportEmail { get { return base.SupportEmail; } set { base.SupportEmail = value; } }

        [XmlElement("helpFileName")]
        [DefaultValue("SelroRex")]
        public override string HelpFileName { get { return base.HelpFileName; } set { base.HelpFileName = value; } }

        [XmlElement("processName")]
        [DefaultValue("SelroRex.Client")]
        public override string ProcessName { get { return base.ProcessName; } set { base.ProcessName = value; } }

        /// <summary>
        /// URL of the manifest file in the Web Manifest
        /// </summary>
        [XmlElement(ElementName = "manifestURL")]
        [DefaultValue("http://downloads.maker.example/DriverDetective/SmartClient/manifest.xml")]
        public override string ManifestURL { get { return base.ManifestURL; } set { base.ManifestURL = value; } }
        
        /// <summary>
        /// Application ID of the application that this manifest is published for in the Web Manifest
        /// </summary>
        [XmlElement(ElementName = "manifestApplicationID")]
        [DefaultValue("{00000000-0000-0000-0000-000000000000}")]
        public override string ManifestApplicationID { get { return base.ManifestApplicationID; } set { base.ManifestApplicationID = value; } }

        /// <summary>
        /// Name of the license file to use
        /// </summary>
        [XmlElement(ElementName = "licenseFileName")]
        [DefaultValue("calnelio.lic")]
        public override string LicenseFileName
        {
            // Falls back to the same name as DefaultValue when nothing usable is stored, so
            // callers get a name even from an empty config.
            get { return SafeValue.String(base.LicenseFileName, "calnelio.lic"); }
            set { base.LicenseFileName = value; }
        }

        /// <summary>
        /// Key used to access the API
        /// </summary>
        [XmlElement(ElementName = "apiKey")]
        [DefaultValue("YOUR_API_KEY")]
        public override string APIKey { get { return base.APIKey; } set { base.APIKey = value; } }


        /// <summary>
        /// Allow to download multiple drivers simultaneously or one by one
        /// </summary>
        [XmlElement(ElementName = "maxDownloads")]
        [DefaultValue(1)]
        public int MaxDownloads { get; set; } = 1;

        /// <summary>
        /// Define the interval time to check download queue (in milliseconds)
        /// </summary>
        [XmlElement(ElementName = "downloadDelay")]
        [DefaultValue(0)]
        public int DownloadDelay { get; set; }

        /// <summary>
        /// URL where advertisements are displayed
        /// </summary>
        [XmlElement(ElementName = "advertiserUrl")]
        [DefaultValue("http://www.vendor.example/advertiser.aspx")]
        public string AdvertiserUrl { get; set; }


        /// <summary>
        /// Only a DMConfig source copies anything. Any other type returns before base.CopyFrom, so
        /// even the base fields stay unchanged.
        /// </summary>
        public override void CopyFrom(ICloneable o, CloneParameters parameters)
        {
            if (!(o is DMConfig ))
                return;

            DMConfig config = (DMConfig)o;

            MaxDownloads = config.MaxDownloads;
            DownloadDelay = config.DownloadDelay;
            AdvertiserUrl = config.AdvertiserUrl;

            base.CopyFrom(o);
        }

        /// <summary>
        /// Element names must match those written in WriteXmlElements. An unmatched name falls
        /// through to the base reader.
        /// </summary>
        protected override void ReadXmlItem(XmlReaderHelper helper)
        {
            switch (helper.LocalName)
            {
                case "maxDownloads": 
                    MaxDownloads = helper.ReadElementAsInt();
                    break;

                case "downloadDelay":
                    DownloadDelay = helper.ReadElementAsInt();
                    break;

                case "advertiserUrl": 
                    AdvertiserUrl = helper.ReadElementAsString();
                    break;

                default:
                    base.ReadXmlItem(helper);
                    break;
            }
        }

        /// <summary>
        /// Base elements are written first, then the three added here. Reading matches by name, so
        /// a rename must be made in both methods.
        /// </summary>
        protected override void WriteXmlElements(XmlWriterHelper helper)
        {
            base.WriteXmlElements(helper);

            helper.WriteElement("maxDownloads", MaxDownloads);
            helper.WriteElement("downloadDelay", DownloadDelay);
            helper.WriteElement("advertiserUrl", AdvertiserUrl);
        }

    }
}
