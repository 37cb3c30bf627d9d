/*
 * Per-user client settings built on ClientAppSettingsBase. Each value is stored through the base
 * indexer under a key equal to its property name. A separate download manager settings object is
 * created lazily from the same distributor and product names. FirstRun, HasPendingUpdate and Save
 * span both stores, so each store is read, written or saved along with the other.
 */
using System;
using System.Configuration;

using SyteVia.API.Types;
using SyteVia.Common.Client;
using SyteVia.DownloadManager.Library;

namespace SelroRex.Library
{
    public sealed class CalnelioUserSettings : ClientAppSettingsBase
    {
        public CalnelioUserSettings(string distributorName, string productName)
            : base(distributorName, productName)
        {
        }

        /// <summary>
        /// Download Manager settings
        /// </summary>
        public DmUserSettings DownloadManagerSettings
        {
            get
            {
                // Created on first access and reused afterwards, so every member below works on
                // the same download manager settings object.
                if (_dmSettings == null)
                    _dmSettings = new DmUserSettings(DistributorName, ProductName);

                return _dmSettings;
            }
        }
        private DmUserSettings _dmSettings;

        protected override Version CurrentSchemaVersion
        {
            // Reports version 1.2 to the base, building a new Version on each read.
            get { return new Version(1, 2); }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("true")]
        public override bool FirstRun
        {
            get
            {
                // Returns true if either store says true. Example: base false and download manager
                // true gives true; only both false gives false.
                if (base.FirstRun)
                    return true;
                else
                    return DownloadManagerSettings.FirstRun;
            }
            set
            {
                // Writes both stores, so they agree after any assignment.
                base.FirstRun = value;
                DownloadManagerSettings.FirstRun = value;
            }
        }

        [UserScopedSetting]
        [DefaultSettingValue(null)]
        public DateTime? LastScan
        {
            // The default is null, and the cast passes null through as a null DateTime?.
            get { return (DateTime?)this["LastScan"]; }
            set { this["LastScan"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("true")]
        public bool IncludeUnPlugged
        {
            // Convert.ToBoolean returns false for a null stored value, so a missing value reads as
            // false.
            get{ return System.Convert.ToBoolean(this["IncludeUnPlugged"]); }
            set { this["IncludeUnPlugged"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue(null)]
        public int? ModelID
        {
          // Like LastScan, a null stored value reads back as a null int?.
          get { return (int?)this["ModelID"]; }
          set { this["ModelID"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("false")]
        public bool HasModelID
        {
          get { return System.Convert.ToBoolean(this["HasModelID"]); }
          set { this["HasModelID"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string Manufacturer
        {
          // The getter calls ToString on the stored object, so a null stored value throws
          // NullReferenceException on read.
          get { return this["Manufacturer"].ToString(); }
          set { this["Manufacturer"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string Family
        {
          get { return this["Family"].ToString(); }
          set { this["Family"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string Model
        {
          get { return this["Model"].ToString(); }
          set { this["Model"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0,0,0,0")]
        public string LastRectangle
        {
            // Stored as text; the default is four zeros separated by commas.
            get { return this["LastRectangle"].ToString(); }
            set { this["LastRectangle"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue(null)]
        public MachineHeuristics MachineHeuristics
        {
          // The as cast gives null rather than throwing when the stored value is missing or of
          // another type.
          get { return this["MachineHeuristics"] as MachineHeuristics; }
          set { this["MachineHeuristics"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("false")]
        public bool RegistrationKeyValidated
        {
            get { return System.Convert.ToBoolean(this["RegistrationKeyValidated"]); }
            set { this["RegistrationKeyValidated"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("false")]
        public bool NoShowDriverDownloadLinkMessage
        {
          get { return System.Convert.ToBoolean(this["NoShowDriverDownloadLinkMessage"]); }
          set { this["NoShowDriverDownloadLinkMessage"] = value; }
        }

        public bool HasPendingUpdate
        {
          // Not stored through this object's indexer. It forwards to the download manager
          // settings, which persist it when their own Save runs.
          get { return DownloadManagerSettings.HasPendingUpdate; }
          set { DownloadManagerSettings.HasPendingUpdate = value; }
        }

        public override void Save()
        {
            // The base is saved first, then the download manager settings. If the base save
            // throws, the second save does not run.
            base.Save();
            DownloadManagerSettings.Save();
        }
    }
}
