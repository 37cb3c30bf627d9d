using System;
using System.IO;
using System.Xml;
using Microsoft.Win32;

namespace SyteVia.Common.Client
{
    /// <summary>
    /// What the client knows of this computer: the user token kept in the licence file, a machine token made once
    /// for this machine and kept there too, and the manufacturer and model the BIOS reports.
    /// </summary>
    public class ComputerInfo
    {
        /// <summary>
        /// Lives under the user's roaming application data folder as distributor\product\licence
        /// file.
        /// </summary>
        private readonly string _licenseFilePath;

        /// <summary>
        /// Initializes a new instance of the <see cref="ComputerInfo"/> class.
        /// </summary>
        public ComputerInfo(string distributorName, string productName, string licenseFileName)
        {
            // Null distributor or product names become empty segments, which Path.Combine skips. A
            // null licence file name still throws.
            _licenseFilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), distributorName ?? string.Empty, productName ?? string.Empty, licenseFileName);
        }

        #region Properties

        /// <summary>
        /// Gets or sets the user token; empty until one is set.
        /// </summary>
        public string UserToken
        {
            // A missing element reads as null and is mapped to empty.
            get { return ReadValue("userToken") ?? string.Empty; }
            set { WriteValue("userToken", value); }
        }

        /// <summary>
        /// Gets the machine token, made the first time it is asked for.
        /// </summary>
        public string MachineToken
        {
            get
            {
                string token = ReadValue("machineToken");
                if (string.IsNullOrEmpty(token))
                {
                    token = Guid.NewGuid().ToString();
                    // Saved at once, so later reads, even from a new ComputerInfo, return this
                    // same token.
                    WriteValue("machineToken", token);
                }
                return token;
            }
        }

        /// <summary>Gets the manufacturer of this computer.</summary>
        public string Manufacturer
        {
            get { return ReadBios("SystemManufacturer"); }
        }

        /// <summary>Gets the model of this computer.</summary>
        public string Model
        {
            get { return ReadBios("SystemProductName"); }
        }

        #endregion

        #region Methods

        private static string ReadBios(string name)
        {
            using (var key = Registry.LocalMachine.OpenSubKey(@"HARDWARE\DESCRIPTION\System\BIOS"))
            {
                return key == null ? string.Empty : SafeValue.String(key.GetValue(name));
            }
        }

        private XmlDocument LoadLicense()
        {
            var document = new XmlDocument();
            // With no file yet, reads start from an empty license root and find nothing. Only a
            // write creates the file.
            if (File.Exists(_licenseFilePath))
                document.Load(_licenseFilePath);
            else
                document.AppendChild(document.CreateElement("license"));
            return document;
        }

        private string ReadValue(string name)
        {
            var element = LoadLicense().DocumentElement[name];
            return element == null ? null : element.InnerText;
        }

        private void WriteValue(string name, string value)
        {
            var document = LoadLicense();
            // Adds the element under the root when it is absent. The other elements already in the
            // file are kept.
            var element = document.DocumentElement[name] ?? (XmlElement)document.DocumentElement.AppendChild(document.CreateElement(name));
            element.InnerText = value ?? string.Empty;
            // The folder may not exist on the first write. CreateDirectory does nothing when it
            // already exists.
            Directory.CreateDirectory(Path.GetDirectoryName(_licenseFilePath));
            document.Save(_licenseFilePath);
        }

        #endregion
    }
}
