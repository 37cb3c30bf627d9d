using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using SyteVia.Common.Serialization;


namespace SyteVia.DownloadManager.Library
{

    /// <summary>
    /// The list of parameters that can be passed through from an external browser
    /// </summary>
    [Serializable]
    [XmlRoot("launchParms")]
    public class LaunchParms : SerializationBase
    {

        #region Constants

        public const string FileExtension = "dwnldmgr";

        #endregion Constants

        #region Fields

        private string _filePath;
        /// <summary>
        /// Initialised here so every constructor, including the parameterless one XmlSerializer
        /// uses, starts with an empty list rather than null.
        /// </summary>
        private List<Guid> _driverGuids = new List<System.Guid>();
        private string _RegistrationKey;

        #endregion Fields


        #region Constructors

        public LaunchParms()
            : base()
        {
        }

        public LaunchParms(Guid driverGuid)
            : this()
        {
            _driverGuids.Add(driverGuid);
        }

        public LaunchParms(IEnumerable<System.Guid> driverGuids)
            : this()
        {
            // Guids are appended in the order given and duplicates are kept; a null sequence makes
            // AddRange throw ArgumentNullException.
            _driverGuids.AddRange(driverGuids);
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// The identifiers of the drivers to download
        /// </summary>
        [XmlElement("driverGuids")]
        public List<Guid> DriverGuids
        {
            get { return _driverGuids; }
            // Replaces the list instance outright, so lists handed out earlier no longer reflect
            // this object.
            set { _driverGuids = value; }
        }

        /// <summary>
        /// The optional full file path of this file (from which this object was loaded)
        /// </summary>
        [XmlIgnore]
        public string FilePath
        {
            // Marked XmlIgnore, so the path is never written to or read from the file and must be
            // set by the caller after loading.
            get { return _filePath; }
            set { _filePath = value; }
        }

        /// <summary>
        /// A method to provide the download manager with an API registration key so 
        /// that it does not need to request registration details from the SyteVia API
        /// </summary>
        [XmlElement("registrationKey")]
        public string RegistrationKey
        {
            get { return _RegistrationKey; }
            set { _RegistrationKey = value; }
        }
        #endregion Properties


        #region Methods

        /// <summary>
        /// Converts the object to XML string representation
        /// </summary>
        public override string ToXML()
        {
            return SerializationBase.ToXML<LaunchParms>(this);
        }

        /// <summary>
        /// Saves the current object to the file
        /// </summary>
        /// <param name="path"></param>
        public override void Save(string path)
        {
            SerializationBase.Save<LaunchParms>(this, path);
        }
        #endregion Methods

    }

}
