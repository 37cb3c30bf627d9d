using System.Threading;

namespace SyteVia.Common.Client
{
    /// <summary>
    /// Base of the program's own configuration: one instance per program, with the settings common to all products.
    /// </summary>
    public abstract class ClientStaticConfigBase : ClientConfigBase
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance with the default values of its properties.
        /// </summary>
        protected ClientStaticConfigBase(string fileName) : base(fileName)
        {
        }

        /// <summary>
        /// Initializes a new instance for a distributor and product.
        /// </summary>
        protected ClientStaticConfigBase(string distributorName, string productName, string fileName) : base(distributorName, productName, fileName)
        {
        }

        #endregion

        #region Instance

        /// <summary>
        /// Gets the program's configuration.
        /// </summary>
        public static ClientStaticConfigBase Instance { get; private set; }

        /// <summary>
        /// Makes this configuration the program's configuration.
        /// </summary>
        public void SetAsSingletonInstance()
        {
            // Instance is static, so each call replaces the configuration all code sees. It stays
            // null until the first call.
            Instance = this;
        }

        /// <summary>
        /// Gets or sets whether the configuration has been loaded.
        /// </summary>
        public bool IsLoaded { get; set; }

        #endregion

        #region Properties

        /// <summary>Gets or sets the distributor's web site.</summary>
        public virtual string DistributorURL { get { return GetValue("distributorURL"); } set { SetValue("distributorURL", value); } }

        /// <summary>Gets or sets the publisher name.</summary>
        public virtual string PublisherName { get { return GetValue("publisherName"); } set { SetValue("publisherName", value); } }

        /// <summary>Gets or sets the product's download page.</summary>
        public virtual string ProductDownloadURL { get { return GetValue("productDownloadURL"); } set { SetValue("productDownloadURL", value); } }

        /// <summary>Gets or sets the support email address.</summary>
        public virtual string SupportEmail { get { return GetValue("supportEmail"); } set { SetValue("supportEmail", value); } }

        /// <summary>Gets or sets the help file name.</summary>
        public virtual string HelpFileName { get { return GetValue("helpFileName"); } set { SetValue("helpFileName", value); } }

        /// <summary>Gets or sets the process name.</summary>
        public virtual string ProcessName { get { return GetValue("processName"); } set { SetValue("processName", value); } }

        /// <summary>Gets or sets the address of the update manifest.</summary>
        public virtual string ManifestURL { get { return GetValue("manifestURL"); } set { SetValue("manifestURL", value); } }

        /// <summary>Gets or sets the application id in the update manifest.</summary>
        public virtual string ManifestApplicationID { get { return GetValue("manifestApplicationID"); } set { SetValue("manifestApplicationID", value); } }

        /// <summary>Gets or sets the licence file name.</summary>
        public virtual string LicenseFileName { get { return GetValue("licenseFileName"); } set { SetValue("licenseFileName", value); } }

        /// <summary>
        /// Gets whether the program updates itself from an update manifest.
        /// </summary>
        public bool HasSmartClient
        {
            // A null or empty manifest address turns self-updating off. Every other manifest
            // setting is then unused by this check.
            get { return !string.IsNullOrEmpty(ManifestURL); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Sets the user interface culture of the thread to the user's culture.
        /// </summary>
        public void SetThreadCulture()
        {
            // Copies the formatting culture to the UI culture, so resources load in the same
            // language that dates and numbers use. Only the calling thread changes; threads
            // started earlier keep their own UI culture.
            Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
        }

        #endregion
    }
}
