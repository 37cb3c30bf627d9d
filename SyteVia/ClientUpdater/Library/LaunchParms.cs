namespace SyteVia.ClientUpdater.Library
{
    using System;
    using System.Collections.Generic;
    using System.Xml;
    using System.Xml.Serialization;
    using System.IO;
    using System.Text;
    using System.Security.AccessControl;
    using System.Security.Principal;

    // This class is used to support an XML object used for specifying parameters 
    // to the host updating application.  When we spawn a new instance of the 
    // host application, we pass the host application the path to an XML file 
    // that contains the serialized version of this class as a single argument.
    // The host then knows what files to wait to clear before updating regular 
    // files and which ones to start once we're done.  Mostly, it's used to 
    // support updating of the containing application that also houses the 
    // Updater control.
    //--------------------------------------------
    [Serializable]
    public class LaunchParms
    {
        public const string FileExtension = "updatemgr";
        //--------------------------------
        // FIELDS
        private string _HostWorkingDirectory;
        private bool _updateSucceededMessage;
        private bool _updateFailedMessage;
        private bool _standaloneMode;
        private string _productName;
        private string _distributorName;

        // This field is actually not serialized, but we 
        // use it to track the path of the XML file we are loading from 
        // or saving to.
        private string _filePath;


        //--------------------------------
        // STATIC METHODS
        // (for deserializing an XML file to 
        // an instance of this class.)
        public static T LoadFile<T>(string filePath)
        {
            // No root override, so the root element name comes from T.
            return LoadFileWithRoot<T>(filePath, null);
        }

        public static T LoadFileWithRoot<T>(string filePath, XmlRootAttribute xmlRoot)
        {
            // A missing file returns default(T), which is null for a class, instead of throwing;
            // callers must check for it.
            if (!System.IO.File.Exists(filePath))
            {
                return default(T);
            }

            // Opened before the try, and the finally closes it even when deserializing throws.
            XmlReader reader = XmlReader.Create(filePath);
            T result;

            try
            {
                XmlSerializer xs;

                if (xmlRoot == null)
                {
                    xs = new XmlSerializer(typeof(T));
                }
                else
                {
                    // The override must name the root element the file actually has, or
                    // Deserialize throws.
                    xs = new XmlSerializer(typeof(T), xmlRoot);
                }

                result = (T)xs.Deserialize(reader);
            }
            finally
            {
                reader.Close();
            }

            return result;
        }

        //--------------------------------
        // STATIC METHODS
        // (for serializing this class out to
        // XML.)
        // Saves the mark-up language object to the specified file path. The
        // method will attempt to create the file or overwrite it if it exists.
        public static void SaveFile(object o, string filePath)
        {
            // Encoding.UTF8 writes a byte-order mark at the start of the file.
            SaveFileWithEncoding(o, filePath, Encoding.UTF8);
        }

        public static void SaveFileWithRoot(object o, string filePath, XmlRootAttribute xmlRoot)
        {
            SaveFileWithEncodingAndRoot(o, filePath, Encoding.UTF8, xmlRoot);
        }

        // Same as the regular method SaveFile but this one allows the file 
        // encoding to be set.
        public static void SaveFileWithEncoding(object o, string filePath, Encoding encoding)
        {
            SaveFileWithEncodingAndRoot(o, filePath, encoding, null);
        }

        //--------------------------------
        // This is the master routine for serialization.  All other Save methods redirect here.
        public static void SaveFileWithEncodingAndRoot(object o, string filePath, Encoding encoding, XmlRootAttribute xmlRoot)
        {
            // Delete the existing file.
            if (System.IO.File.Exists(filePath))
            {
                // A read-only file can't be deleted, so its attributes are cleared first.
                ClearReadOnly(filePath);
                System.IO.File.Delete(filePath);
            }

            // Create a new, empty file.
            System.IO.File.CreateText(filePath).Close();

            // Now, make sure the file can be read by anyone.
            // Wrap in a Try/Catch to break out in case this function
            // fails somehow.
            try
            {
                // First, clear the attributes on the file in case 
                // it's read-only or something.
                ClearReadOnly(filePath);
                // Next, make sure all users can read it.
                GrantUsersAccess(new FileInfo(filePath), FileSystemRights.Read);
            }
            catch
            {
            }

            // Set up the settings for the writer.
            XmlWriterSettings settings = new XmlWriterSettings();
            // This encoding also decides the one named in the XML declaration.
            settings.Encoding = encoding;
            settings.Indent = true;

            // Save the file out to the specified location.
            XmlWriter writer = XmlWriter.Create(filePath, settings);

            // The finally closes and flushes the writer even if Serialize throws, so the file can
            // be left holding a partial document.
            try
            {
                XmlSerializer serializer;

                if (xmlRoot == null)
                {
                    // o.GetType() is used instead of a declared type, so a derived object is
                    // written with its own members. A null o throws here, after the old file has
                    // already been replaced by an empty one.
                    serializer = new XmlSerializer(o.GetType());
                }
                else
                {
                    serializer = new XmlSerializer(o.GetType(), xmlRoot);
                }

                serializer.Serialize(writer, o);
            }
            finally
            {
                writer.Close();
            }
        }

        // ===============================================

        // Shared method for granting file access to all users 
        // for a newly-created file.
        public static void GrantUsersFullControlByPath(string sFile)
        {
            // Also, make sure all users can access the file.
            // (This is important so different user accounts on the
            // same machine will not experience timestamp conflicts
            // cause by running updates using a different account.)
            FileInfo fi = new FileInfo(sFile);

            // Set the file permissions to ensure all users can 
            // access it for any setting changes.
            GrantUsersFullControl(fi);
        }

        /// <summary>
        /// Gives BUILTIN\Users full control, so updates run under another account can still rewrite
        /// the file.
        /// </summary>
        public static void GrantUsersFullControl(FileInfo fileInfo)
        {
            // Same thing as the string overload, but just operates directly 
            // on a FileInfo instance.
            GrantUsersAccess(fileInfo, FileSystemRights.FullControl);
        }

        public static void GrantUsersAccess(FileInfo fileInfo, FileSystemRights fsRights)
        {
            // Here's where the real meat of the operation is performed.
            // This function is called by the other overloads after
            // wrapping up the proper information needed to do the work in
            // the form of a FileInfo instance and FileSystemRights value.

            System.Security.AccessControl.FileSecurity fileSecurity = fileInfo.GetAccessControl();
            // The well-known SID is used instead of the name "Users", so the lookup still works on
            // Windows in other languages.
            var sid = new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null);
            FileSystemAccessRule fsAccessRule = new FileSystemAccessRule(sid, fsRights, AccessControlType.Allow);
            // SetAccessRule replaces any Allow rule the Users group already has instead of adding
            // to it. Granting Read after FullControl therefore lowers the access.
            fileSecurity.SetAccessRule(fsAccessRule);
            // Nothing changes on disk until this call.
            fileInfo.SetAccessControl(fileSecurity);
        }

        // Shared method for clearing any *funky* attributes on a file 
        // (eg) ReadOnly
        public static void ClearReadOnly(string fileName)
        {
            System.IO.FileAttributes fileAttrs = System.IO.File.GetAttributes(fileName);
            // Normal is only valid on its own, so it being set means no other attribute is.
            if ((fileAttrs & System.IO.FileAttributes.Normal) == System.IO.FileAttributes.Normal)
            {
                return;
            }

            // This clears every attribute, not only ReadOnly: Hidden | ReadOnly | Archive all
            // become Normal.
            System.IO.File.SetAttributes(fileName, System.IO.FileAttributes.Normal);
        }

        //--------------------------------
        // PROPERTIES
        private List<string> _fileNamesToWait = new List<string>();
        /// <summary>
        /// These lists start empty, so they are null only if a setter assigns null.
        /// </summary>
        private List<string> _executableFilesToStart = new List<string>();
        private List<string> _mutexesToWait = new List<string>();

        /// <summary>
        /// XmlSerializer needs this public parameterless constructor to load the file.
        /// </summary>
        public LaunchParms()
        {
        }

        public LaunchParms(IEnumerable<string> fileNamesToWait)
            : this(fileNamesToWait, null)
        {
        }

        public LaunchParms(IEnumerable<string> fileNamesToWait, IEnumerable<string> executableFilesToStart)
            : this()
        {
            // Null sequences leave the lists empty. Entries are appended in order and duplicates
            // are kept.
            if (fileNamesToWait != null)
                _fileNamesToWait.AddRange(fileNamesToWait);

            if (executableFilesToStart != null)
                _executableFilesToStart.AddRange(executableFilesToStart);
        }

        public string HostWorkingDirectory
        {
            get { return _HostWorkingDirectory; }
            set { _HostWorkingDirectory = value; }
        }

        public List<string> FileNamesToWait
        {
            get { return _fileNamesToWait; }
            set { _fileNamesToWait = value; }
        }

        public List<string> ExecutableFilesToStart
        {
            get { return _executableFilesToStart; }
            set { _executableFilesToStart = value; }
        }

        public List<string> MutexesToWait
        {
            get { return _mutexesToWait; }
            set { _mutexesToWait = value; }
        }

        public bool UpdateSucceededMessage
        {
            get { return _updateSucceededMessage; }
            set { _updateSucceededMessage = value; }
        }

        public bool UpdateFailedMessage
        {
            get { return _updateFailedMessage; }
            set { _updateFailedMessage = value; }
        }

        public bool StandaloneMode
        {
            get { return _standaloneMode; }
            set { _standaloneMode = value; }
        }

        public string ProductName
        {
            get { return _productName; }
            set { _productName = value; }
        }

        public string DistributorName
        {
            get { return _distributorName; }
            set { _distributorName = value; }
        }

        // This is the only property that is not actually serialized.  It is 
        // used to hold onto the file path of the file we loaded from 
        // or will save to later.
        [XmlIgnore]
        public string FilePath
        {
            get { return _filePath; }
            set { _filePath = value; }
        }

        /// <summary>
        /// Writes UTF-8 with no root override, which matches LoadFile&lt;LaunchParms&gt;. FilePath
        /// is neither set nor written here.
        /// </summary>
        public void Save(string filePath)
        {
            LaunchParms.SaveFile(this, filePath);
        }
    }
}
