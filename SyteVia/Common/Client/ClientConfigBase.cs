using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;
using SyteVia.Common.Serialization;
using SyteVia.Common.Types;

namespace SyteVia.Common.Client
{
    /// <summary>
    /// Base of the client's configuration files: an XML file of named settings kept in a folder of the client,
    /// loaded, saved, reloaded and deleted. Settings that a derived class does not read itself are kept by name.
    /// </summary>
    public abstract class ClientConfigBase : SerializationBase, ICloneable, IXmlSerializable
    {
        #region Fields

        /// <summary>
        /// Every setting is held here by its XML element name, both those behind derived properties
        /// and unknown elements read from the file, so Save writes all of them back.
        /// </summary>
        private Dictionary<string, string> _values = new Dictionary<string, string>();
        private string _fileName;
        private string _fileDirectory;
        private string _fileFullName;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance with the default values of its properties.
        /// </summary>
        /// <param name="fileName">The file name.</param>
        protected ClientConfigBase(string fileName)
        {
            _fileName = fileName;
            // Public properties with a DefaultValue are set through their setters before any
            // derived constructor body runs, so a setter that uses derived fields sees them unset.
            // Indexers and read-only properties are skipped.
            foreach (PropertyInfo property in GetType().GetProperties())
            {
                var defaultValue = (DefaultValueAttribute)Attribute.GetCustomAttribute(property, typeof(DefaultValueAttribute));
                if (defaultValue != null && property.CanWrite && property.GetIndexParameters().Length == 0)
                {
                    property.SetValue(this, defaultValue.Value, null);
                }
            }
        }

        /// <summary>
        /// Initializes a new instance for a distributor and product.
        /// </summary>
        protected ClientConfigBase(string distributorName, string productName, string fileName) : this(fileName)
        {
            DistributorName = distributorName;
            ProductName = productName;
        }

        /// <summary>
        /// Initializes a new instance as a copy of another, kept in the same file.
        /// </summary>
        protected ClientConfigBase(ClientConfigBase clone) : this(clone._fileName)
        {
            // The path fields are copied so the copy saves to the same file.
            _fileDirectory = clone._fileDirectory;
            _fileFullName = clone._fileFullName;
            CopyFrom(clone, null);
        }

        /// <summary>
        /// Initializes a new instance kept in a given folder.
        /// </summary>
        /// <param name="fileDirectory">The folder of the file.</param>
        /// <param name="fileNameNoExtension">The file name without extension, or null for <paramref name="fileName"/>.</param>
        /// <param name="fileName">The default file name (its extension is kept).</param>
        /// <param name="useFileDirectory">Whether <paramref name="fileDirectory"/> replaces <see cref="GetConfigFileDirectory"/>.</param>
        protected ClientConfigBase(string fileDirectory, string fileNameNoExtension, string fileName, bool useFileDirectory)
            : this(string.IsNullOrEmpty(fileNameNoExtension) ? fileName : fileNameNoExtension + Path.GetExtension(fileName))
        {
            // Without useFileDirectory the folder argument is ignored and GetConfigFileDirectory
            // applies. fileNameNoExtension takes fileName's extension: "user" with "config.xml"
            // gives "user.xml".
            if (useFileDirectory)
            {
                _fileDirectory = fileDirectory;
            }
        }

        #endregion

        #region Static Methods

        /// <summary>
        /// Loads a configuration from a file; null when the file does not exist.
        /// </summary>
        public static T Load<T>(string path) where T : ClientConfigBase
        {
            if (!File.Exists(path))
            {
                return null;
            }
            // T needs a parameterless constructor, which may be non-public. The given path is
            // fixed as FileFullName and overrides folder and file name.
            var config = (T)Activator.CreateInstance(typeof(T), true);
            config._fileFullName = Path.GetFullPath(path);
            config.Reload();
            return config;
        }

        /// <summary>
        /// Loads a configuration created with two names (distributor and product, or folder and file name); null when its file does not exist.
        /// </summary>
        public static T Load<T>(string name1, string name2) where T : ClientConfigBase
        {
            // The two names go to a constructor of T taking two strings. What they mean depends on
            // T.
            T config = CreateInstance<T>(name1, name2);
            // Unlike CreateInstance, this returns null when the file does not exist.
            if (!File.Exists(config.FileFullName))
            {
                return null;
            }
            config.Reload();
            return config;
        }

        /// <summary>
        /// Creates a new configuration with two names (distributor and product, or folder and file name).
        /// </summary>
        public static T CreateInstance<T>(string name1, string name2) where T : ClientConfigBase
        {
            return (T)Activator.CreateInstance(typeof(T), name1, name2);
        }

        #endregion

        #region Properties

        /// <summary>Gets or sets the distributor name.</summary>
        public virtual string DistributorName
        {
            get { return GetValue("distributorName"); }
            set { SetValue("distributorName", value); }
        }

        /// <summary>Gets or sets the product name.</summary>
        public virtual string ProductName
        {
            get { return GetValue("productName"); }
            set { SetValue("productName", value); }
        }

        /// <summary>Gets the full name of the file.</summary>
        [XmlIgnore]
        public string FileFullName
        {
            // An explicit full path wins. Otherwise the set folder, or GetConfigFileDirectory, is
            // combined with the file name.
            get { return _fileFullName ?? Path.Combine(_fileDirectory ?? GetConfigFileDirectory(), _fileName); }
        }

        /// <summary>Gets the folder of the user's application data for this product.</summary>
        protected string UserAppDataPath
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), DistributorName ?? string.Empty, ProductName ?? string.Empty); }
        }

        /// <summary>Gets the folder of the application data common to all users for this product.</summary>
        protected string CommonAppDataPath
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), DistributorName ?? string.Empty, ProductName ?? string.Empty); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the folder of the file: by default the folder of the program.
        /// </summary>
        protected virtual string GetConfigFileDirectory()
        {
            // This is the folder of the assembly that defines the derived type.
            return Path.GetDirectoryName(GetType().Assembly.Location);
        }

        /// <summary>
        /// Gets a setting kept by its XML name.
        /// </summary>
        protected string GetValue(string name)
        {
            string value;
            return _values.TryGetValue(name, out value) ? value : null;
        }

        /// <summary>
        /// Sets a setting kept by its XML name.
        /// </summary>
        protected void SetValue(string name, string value)
        {
            // Overwrites any earlier value, and a null value is kept as null.
            _values[name] = value;
        }

        /// <summary>
        /// Saves the configuration to its file.
        /// </summary>
        public virtual void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FileFullName));
            using (var writer = XmlWriter.Create(FileFullName, new XmlWriterSettings { Indent = true }))
            {
                var root = (XmlRootAttribute)Attribute.GetCustomAttribute(GetType(), typeof(XmlRootAttribute));
                // The root element is named by XmlRoot on the type, and "config" without one.
                writer.WriteStartElement(root != null && !string.IsNullOrEmpty(root.ElementName) ? root.ElementName : "config");
                WriteXml(writer);
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Reads the configuration again from its file.
        /// </summary>
        public virtual void Reload()
        {
            if (!File.Exists(FileFullName))
            {
                // A missing file leaves the current values untouched.
                return;
            }
            using (var reader = XmlReader.Create(FileFullName))
            {
                // Skips the declaration so ReadXml starts at the root element.
                reader.MoveToContent();
                ReadXml(reader);
            }
        }

        /// <summary>
        /// Deletes the file.
        /// </summary>
        public void Delete()
        {
            IOUtility.FileDelete(FileFullName);
        }

        /// <summary>
        /// Copies the settings of another configuration.
        /// </summary>
        public virtual void CopyFrom(ICloneable o, CloneParameters parameters)
        {
            CopyFrom(o);
        }

        /// <summary>
        /// Copies the settings kept by this base class.
        /// </summary>
        public void CopyFrom(ICloneable o)
        {
            var source = o as ClientConfigBase;
            if (source != null)
            {
                // All kept values are replaced by a copy of the source's. A source that is not a
                // ClientConfigBase changes nothing.
                _values = new Dictionary<string, string>(source._values);
            }
        }

        /// <summary>
        /// Creates a copy of this configuration.
        /// </summary>
        public object Clone()
        {
            // MemberwiseClone shares references. The dictionary is copied so changing the clone
            // leaves this instance as it is.
            var clone = (ClientConfigBase)MemberwiseClone();
            clone._values = new Dictionary<string, string>(_values);
            return clone;
        }

        /// <summary>
        /// Reads a setting kept by name.
        /// </summary>
        protected override void ReadXmlItem(XmlReaderHelper helper)
        {
            // Each element is kept under its local name, so a repeated name keeps the last value.
            SetValue(helper.LocalName, helper.ReadElementAsString());
        }

        /// <summary>
        /// Writes the settings kept by name.
        /// </summary>
        protected override void WriteXmlElements(XmlWriterHelper helper)
        {
            foreach (KeyValuePair<string, string> value in _values)
            {
                // Elements are written in dictionary order, one per kept setting.
                helper.WriteElement(value.Key, value.Value);
            }
        }

        #endregion
    }
}
