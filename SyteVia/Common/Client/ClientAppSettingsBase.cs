using System;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;
using System.Xml;

namespace SyteVia.Common.Client
{
    /// <summary>
    /// Base of the client's user settings: every setting (user or application scoped) is kept in an XML file
    /// of the user's application data for the distributor and product.
    /// </summary>
    public abstract class ClientAppSettingsBase : ApplicationSettingsBase
    {
        private ProxySettings _proxySettings;

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientAppSettingsBase"/> class.
        /// </summary>
        protected ClientAppSettingsBase(string distributorName, string productName)
        {
            DistributorName = distributorName;
            ProductName = productName;
            // Every property, those of derived classes included, is pointed at this provider, so
            // all settings go to the one file.
            var provider = new ClientSettingsFileProvider(this);
            Providers.Add(provider);
            foreach (SettingsProperty property in Properties)
            {
                property.Provider = provider;
            }
        }

        #region Properties

        /// <summary>Gets the distributor name.</summary>
        public string DistributorName { get; private set; }

        /// <summary>Gets the product name.</summary>
        public string ProductName { get; private set; }

        /// <summary>
        /// Gets the version of the settings' layout; a file of another version is not read.
        /// </summary>
        protected virtual Version CurrentSchemaVersion
        {
            get { return new Version(1, 0); }
        }

        /// <summary>
        /// Gets or sets whether the program runs for the first time.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("true")]
        public virtual bool FirstRun
        {
            get { return Convert.ToBoolean(this["FirstRun"]); }
            set { this["FirstRun"] = value; }
        }

        /// <summary>
        /// Gets the proxy settings of the product.
        /// </summary>
        public ProxySettings ProxySettings
        {
            get
            {
                // A ProxySettings does not create its own ProxySettings, which would recurse
                // without end. For it this property stays null.
                if (_proxySettings == null && !(this is ProxySettings))
                    _proxySettings = new ProxySettings(DistributorName, ProductName);
                return _proxySettings;
            }
        }

        /// <summary>
        /// Gets the settings file.
        /// </summary>
        public string FileFullName
        {
            // There is one file per settings type:
            // ApplicationData\distributor\product\TypeName.xml. A null name becomes an empty
            // segment.
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), DistributorName ?? string.Empty, ProductName ?? string.Empty, GetType().Name + ".xml"); }
        }

        #endregion

        /// <summary>
        /// Keeps the settings of one <see cref="ClientAppSettingsBase"/> in its file.
        /// </summary>
        private sealed class ClientSettingsFileProvider : SettingsProvider
        {
            private readonly ClientAppSettingsBase _owner;

            public ClientSettingsFileProvider(ClientAppSettingsBase owner)
            {
                _owner = owner;
                Initialize(owner.GetType().Name, new NameValueCollection());
            }

            public override string ApplicationName { get; set; }

            public override SettingsPropertyValueCollection GetPropertyValues(SettingsContext context, SettingsPropertyCollection collection)
            {
                var document = new XmlDocument();
                if (File.Exists(_owner.FileFullName))
                {
                    document.Load(_owner.FileFullName);
                    // A file of another version is ignored whole, and every setting then takes its
                    // default.
                    if (document.DocumentElement.GetAttribute("version") != _owner.CurrentSchemaVersion.ToString())
                        document = new XmlDocument();
                }
                var values = new SettingsPropertyValueCollection();
                foreach (SettingsProperty property in collection)
                {
                    var value = new SettingsPropertyValue(property);
                    // A setting missing from the file keeps the default of its property.
                    var stored = document.DocumentElement == null ? null : (XmlElement)document.DocumentElement.SelectSingleNode("setting[@name='" + property.Name + "']");
                    if (stored != null)
                    {
                        value.SerializedValue = stored.InnerText;
                        // Values just read from the file are marked not dirty.
                        value.IsDirty = false;
                    }
                    values.Add(value);
                }
                return values;
            }

            public override void SetPropertyValues(SettingsContext context, SettingsPropertyValueCollection collection)
            {
                var document = new XmlDocument();
                var root = (XmlElement)document.AppendChild(document.CreateElement("settings"));
                root.SetAttribute("version", _owner.CurrentSchemaVersion.ToString());
                foreach (SettingsPropertyValue value in collection)
                {
                    object serialized = value.SerializedValue;
                    // Settings with no serialized value are left out and read back as defaults.
                    if (serialized == null)
                        continue;
                    var setting = (XmlElement)root.AppendChild(document.CreateElement("setting"));
                    setting.SetAttribute("name", value.Name);
                    // A non-string serialized value is written as Base64 of its bytes. Any value
                    // that is neither a string nor a byte array throws here.
                    setting.InnerText = serialized as string ?? Convert.ToBase64String((byte[])serialized);
                }
                // The whole file is rewritten on each save with only the values in this
                // collection.
                Directory.CreateDirectory(Path.GetDirectoryName(_owner.FileFullName));
                document.Save(_owner.FileFullName);
            }
        }
    }
}
