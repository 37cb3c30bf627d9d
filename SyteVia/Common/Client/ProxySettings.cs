using System.Configuration;

namespace SyteVia.Common.Client
{
    /// <summary>
    /// The user's proxy server for the product.
    /// </summary>
    public sealed class ProxySettings : ClientAppSettingsBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ProxySettings"/> class.
        /// </summary>
        public ProxySettings(string distributorName, string productName) : base(distributorName, productName)
        {
        }

        /// <summary>Gets or sets whether the proxy is used.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("false")]
        public bool IsActive
        {
            // The indexer key must equal the property name, because that is the setting the
            // attributes define. The cast needs the stored type to match.
            get { return (bool)this["IsActive"]; }
            set { this["IsActive"] = value; }
        }

        /// <summary>Gets or sets the proxy server's address.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string Address
        {
            get { return (string)this["Address"]; }
            set { this["Address"] = value; }
        }

        /// <summary>Gets or sets the proxy server's port.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("8080")]
        public int Port
        {
            // Reads 8080 until the user saves another port.
            get { return (int)this["Port"]; }
            set { this["Port"] = value; }
        }

        /// <summary>Gets or sets the user name for the proxy, empty for none.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string UserName
        {
            // Empty means no user name. Password is then left to the caller's handling.
            get { return (string)this["UserName"]; }
            set { this["UserName"] = value; }
        }

        /// <summary>Gets or sets the password for the proxy.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string Password
        {
            get { return (string)this["Password"]; }
            set { this["Password"] = value; }
        }
    }
}
