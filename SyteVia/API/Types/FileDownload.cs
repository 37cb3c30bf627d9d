using System;
using System.Xml.Serialization;
using SyteVia.Common.Serialization;

namespace SyteVia.API.Types
{
    /// <summary>
    /// A file to download: its addresses, name, size and hash.
    /// </summary>
    [Serializable]
    [XmlRoot("fileDownload")]
    public class FileDownload : SyteVia.API.Common.Serialization.SerializationBase, IXmlSerializable
    {
        #region Properties

        /// <summary>The download address.</summary>
        public string DownloadURI { get; set; }

        /// <summary>The first mirror address.</summary>
        public string MirrorURI { get; set; }

        /// <summary>The second mirror address.</summary>
        public string Mirror2URI { get; set; }

        /// <summary>The file name.</summary>
        public string Name { get; set; }

        /// <summary>The file hash.</summary>
        public string Hash { get; set; }

        /// <summary>The file size in bytes.</summary>
        public long Size { get; set; }

        #endregion

        #region Xml Serialization

        /// <summary>
        /// Reads one element of the file record.
        /// </summary>
        protected override void ReadXmlItem(XmlReaderHelper helper)
        {
            // These element names must match the ones WriteXmlElements writes; any other element
            // goes to the base class.
            switch (helper.LocalName)
            {
                case "downloadURI":
                    DownloadURI = helper.ReadElementAsString();
                    break;
                case "mirrorURI":
                    MirrorURI = helper.ReadElementAsString();
                    break;
                case "mirror2URI":
                    Mirror2URI = helper.ReadElementAsString();
                    break;
                case "name":
                    Name = helper.ReadElementAsString();
                    break;
                case "hash":
                    Hash = helper.ReadElementAsString();
                    break;
                case "size":
                    // The size is read as a long, so files over 2 GB keep their size.
                    Size = helper.ReadElementAsLong();
                    break;
                default:
                    // Unknown elements are left to the base class, so its own items still load.
                    base.ReadXmlItem(helper);
                    break;
            }
        }

        /// <summary>
        /// Writes the elements of the file record.
        /// </summary>
        protected override void WriteXmlElements(XmlWriterHelper helper)
        {
            // Names here must match the cases in ReadXmlItem, or a written record won't read back.
            helper.WriteElement("downloadURI", DownloadURI);
            helper.WriteElement("mirrorURI", MirrorURI);
            helper.WriteElement("mirror2URI", Mirror2URI);
            helper.WriteElement("name", Name);
            helper.WriteElement("hash", Hash);
            // Written as text; ReadElementAsLong turns it back into a number.
            helper.WriteElement("size", Size.ToString());
        }

        #endregion
    }
}
