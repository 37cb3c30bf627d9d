using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using SyteVia.API.Common.Serialization;
using SyteVia.API.Types;
using SyteVia.Common.Serialization;

namespace SyteVia.DownloadManager.Library
{

    #region Enumerations

    /// <summary>
    /// Specifies the download processing state of the file
    /// </summary>
    public enum FileDownloadStatuses
    {
        Queued = 0,
        Downloading = 1,
        Complete = 2,
        Error = 3,
        /// <summary>
        /// Explicitly suspended, either by the user or automatically by the download manager
        /// </summary>
        Suspended = 4,
        /// <summary>
        /// Suspended automatically because of the launch method
        /// </summary>
        SuspendedByAutomation = 5,
        /// <summary>
        /// Explicitly cancelled, either by the user or automatically by the download manager
        /// </summary>
        Cancelled = 6
    }

    #endregion

    /// <summary>
    /// A download file, including download status
    /// </summary>
    [Serializable]
    [XmlRoot("fileDownloadEx")]
    public class FileDownloadEx : FileDownload
    {

        #region Static Methods

        /// <summary>
        /// Returns whether the file is in a non-processing state, such that we have decided to "ignore" it
        /// A file can be ignored if it has been previously downloaded and installed
        /// 
        /// Currently this can be because it is in a Cancelled state because of failure to verify file signature (file being cached in a 
        /// different operating system or language where the signature validates but the file is useless); the Complete status indicates 
        /// that the file has downloaded and installed correctly and has been verified by the DDC
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public static bool CheckIgnoreFile(FileDownloadEx file)
        {
            // A null file counts as ignored, so the result of FindFileDownload can be passed
            // straight in. Only Complete and Cancelled are ignored; Error and both suspended
            // states still count as processing.
            return (file == null || file.Status == FileDownloadStatuses.Complete || file.Status == FileDownloadStatuses.Cancelled);
        }

        /// <summary>
        /// Returns a file download from the specified list with the same DriverGuid as the given file
        /// </summary>
        public static FileDownloadEx FindFileDownload(IEnumerable<FileDownloadEx> files, FileDownloadEx findFile)
        {
            // findFile must not be null, because its DriverGuid is read before the list is
            // searched.
            return FindFileDownload(files, findFile.DriverGuid);
        }

        /// <summary>
        /// Returns a file download from the specified list with a matching DriverGuid
        /// </summary>
        public static FileDownloadEx FindFileDownload(IEnumerable<FileDownloadEx> files, Guid driverGuid)
        {
            // A null list gives the same result as a list with no match.
            if (files == null)
                return null;

            FileDownloadEx foundFile = null;
            foreach (FileDownloadEx file in files)
            {
                // The first file with a matching DriverGuid is returned and any later duplicates
                // are skipped. A null entry in the list throws here.
                if (file.DriverGuid == driverGuid)
                {
                    foundFile = file;
                    break;
                }
            }

            return foundFile;
        }
        #endregion


        #region Fields
        private FileDownloadStatuses _Status;
        private Guid _DriverGuid;
        private int _Sequence;

        /// <summary>
        /// Error from DownloadException if status is error
        /// </summary>
        private Exception _DownloadException;

        /// <summary>
        /// Current message from underlying file download object
        /// </summary>
        private string _DownloadMessage;
        #endregion


        #region Constructor

        /// <summary>
        /// Initializes a new empty instance of the FileDownloadEx class.
        /// </summary>
        public FileDownloadEx()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the FileDownloadEx class using 
        /// a FileDownload object as a parameter
        /// </summary>
        public FileDownloadEx(FileDownload file)
            : this()
        {
            // A null file leaves the default instance: Status Queued, an empty DriverGuid and
            // Sequence 0.
            if (file != null)
            {
                // An empty DownloadURI throws as well as a null one. The mirrors, name, size and
                // hash are copied without checks.
                if (!String.IsNullOrEmpty(file.DownloadURI))
                {
                    DownloadURI = file.DownloadURI;
                    MirrorURI = file.MirrorURI;
                    Mirror2URI = file.Mirror2URI;
                    Name = file.Name;
                    Size = file.Size;
                    Hash = file.Hash;

                    // A plain FileDownload carries no status, so the new instance keeps its
                    // default status, guid and sequence.
                    if (!(file is FileDownloadEx))
                        return;

                    FileDownloadEx fileDownloadEx = (FileDownloadEx)file;
                    this.Status = fileDownloadEx.Status;
                    this.DriverGuid = fileDownloadEx.DriverGuid;
                    this.Sequence = fileDownloadEx.Sequence;
                    this.DownloadException = fileDownloadEx.DownloadException;
                    this.DownloadMessage = fileDownloadEx.DownloadMessage;
                }
                else
                {
                    throw new ArgumentNullException("FileDownload object cannot contain a null DownloadURI value");
                }
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Download file status
        /// </summary>
        [XmlElement("status")]
        public FileDownloadStatuses Status
        {
            get { return _Status; }
            set { _Status = value; }
        }

        [XmlElement("driverGuid")]
        public Guid DriverGuid
        {
            get { return _DriverGuid; }
            set { _DriverGuid = value; }
        }

        [XmlElement("sequence")]
        public int Sequence
        {
            get { return _Sequence; }
            set { _Sequence = value; }
        }

        /// <summary>
        /// Error/Exception received from file operation
        /// </summary>
        [XmlElement("downloadException")]
        public Exception DownloadException
        {
            get { return _DownloadException; }
            set { _DownloadException = value; }
        }

        /// <summary>
        /// Download message.  This is from the result of an async response
        /// </summary>
        [XmlElement("downloadMessage")]
        public string DownloadMessage
        {
            get { return _DownloadMessage; }
            set { _DownloadMessage = value; }
        }

        /// <summary>
        /// Order in which file downloads should appear in the list
        /// </summary>
        public int SortRank
        {
            get
            {
                // Lower ranks sort first: Downloading 0, Queued 1, both suspended states 2, Error
                // 3, Complete and Cancelled 4. The cases are not listed in rank order, and any
                // status not listed here ranks 0 alongside Downloading.
                switch (this.Status)
                {
                    case FileDownloadStatuses.Downloading:
                        return 0;
                    case FileDownloadStatuses.Queued:
                        return 1;
                    case FileDownloadStatuses.Error:
                        return 3;
                    case FileDownloadStatuses.Suspended:
                    case FileDownloadStatuses.SuspendedByAutomation:
                        return 2;
                    case FileDownloadStatuses.Complete:
                    case FileDownloadStatuses.Cancelled:
                        return 4;
                    default:
                        return 0;
                }
            }
        }

        #endregion Properties


        #region Methods

        /// <summary>
        /// Reads all attributes and nodes for a typical object
        /// </summary>
        /// <param name="helper"></param>
        protected override void ReadXmlItem(XmlReaderHelper helper)
        {
            string exceptionMessage;
            switch (helper.LocalName)
            {
                case "status":
                    this.Status = helper.ReadElementAsEnum<FileDownloadStatuses>("status");
                    break;
                case "driverGuid":
                    this.DriverGuid = helper.ReadElementAsGuid("driverGuid");
                    break;
                case "sequence":
                    this.Sequence = helper.ReadElementAsInt("sequence");
                    break;
                case "downloadException":
                    // Only the exception message is stored, so its type, stack trace and inner
                    // exception are lost. An empty element leaves DownloadException unchanged,
                    // which is null on a new instance.
                    exceptionMessage = helper.ReadElementAsString("downloadException");
                    if (!String.IsNullOrEmpty(exceptionMessage))
                        this.DownloadException = new Exception(exceptionMessage);
                    break;
                case "downloadMessage":
                    this.DownloadMessage = helper.ReadElementAsString("downloadMessage");
                    break;
                default:
                    // Elements not named here are passed to the base class so that its own fields
                    // are read.
                    base.ReadXmlItem(helper);
                    break;
            }

        }

        /// <summary>
        /// writes the object to the Xml Writer
        /// </summary>
        /// <param name="writer"></param>
        public override void WriteXml(System.Xml.XmlWriter writer)
        {
            // The base fields are written first. The element names written below must match the
            // cases in ReadXmlItem, or the values are not read back.
            base.WriteXml(writer);

            XmlWriterHelper helper = new XmlWriterHelper(writer);
            helper.WriteElementEnum<FileDownloadStatuses>("status", this.Status);
            helper.WriteElementGuid("driverGuid", this.DriverGuid);
            helper.WriteElement("sequence", this.Sequence);
            if (this.DownloadException == null)
            {
                // A null exception is still written as an element. On reading, it comes back as an
                // empty string and is skipped.
                helper.WriteElement("downloadException", null);
            }
            else
            {
                helper.WriteElement("downloadException", this.DownloadException.Message);
            }
            helper.WriteElement("downloadMessage", this.DownloadMessage);
        }

        #endregion Methods

    } //-- end class FileDownloadEx --


} //-- end namespace SyteVia.DownloadManager.Library --
