using System.IO;
using System.Xml.Serialization;

namespace SelroRex.InstallNorton
{
    /// <summary>
    /// The facts about this computer the web service validates a third party install against.
    /// </summary>
    public class InstallValidationMessage
    {
        #region Public Properties

        /// <summary>The third party application (1: Norton PC Checkup).</summary>
        public string ThirdPartyAppID { get; set; }

        /// <summary>The NortonInstallStatuses bits checked on this computer so far.</summary>
        public int CurrentStatus { get; set; }

        /// <summary>The OperatingSystems bit of this computer.</summary>
        public long OperatingSystemBitFlag { get; set; }

        /// <summary>The major service pack number.</summary>
        public int OperatingSystemServicePack { get; set; }

        /// <summary>The free bytes of the Program Files drive.</summary>
        public long DriveFreeSpaceBytes { get; set; }

        /// <summary>The installed memory in bytes.</summary>
        public double InstalledRamBytes { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Serializes the message to XML.
        /// </summary>
        public string ToXML()
        {
            // StringWriter reports UTF-16, so the XML declaration written here says
            // encoding="utf-16" whatever encoding the text is later sent in.
            using (StringWriter writer = new StringWriter())
            {
                // Each public read/write property becomes an element named after it, so adding or
                // renaming a property changes what the web service receives.
                new XmlSerializer(typeof(InstallValidationMessage)).Serialize(writer, this);
                return writer.ToString();
            }
        }

        #endregion
    }
}
