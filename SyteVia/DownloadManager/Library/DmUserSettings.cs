using System.Configuration;
using SyteVia.Common.Client;

namespace SyteVia.DownloadManager.Library
{
    /// <summary>
    /// The user's download manager settings.
    /// </summary>
    public sealed class DmUserSettings : ClientAppSettingsBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DmUserSettings"/> class.
        /// </summary>
        public DmUserSettings(string distributorName, string productName) : base(distributorName, productName)
        {
        }

        /// <summary>
        /// Gets or sets whether a downloaded update waits to be installed.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("false")]
        public bool HasPendingUpdate
        {
            // The cast cannot meet null, because the default value "false" always supplies a
            // stored value. The indexer key must stay equal to the property name.
            get { return (bool)this["HasPendingUpdate"]; }
            set { this["HasPendingUpdate"] = value; }
        }

        /// <summary>
        /// Gets or sets the folder drivers are downloaded to.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string DownloadLocation
        {
            // The default is empty rather than null, so a folder that was never set reads back as
            // an empty string.
            get { return (string)this["DownloadLocation"]; }
            set { this["DownloadLocation"] = value; }
        }
    }
}
