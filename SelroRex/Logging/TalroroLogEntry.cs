using System;
using System.Configuration;
using System.Windows.Forms;
using System.Xml.Serialization;
using SyteVia.DriverDetective.ExceptionLogging;

namespace SelroRex.Logging
{
    /// <summary>
    /// Element names set here and on each property define the XML shape, so renaming them changes
    /// the serialized output.
    /// </summary>
    [Serializable]
    [XmlRoot("logEntry")]
    [XmlType("logEntry")]
    public class TalroroLogEntry : LogEntry
    {
        #region Constructors
        /// <summary>
        /// XmlSerializer needs this public parameterless constructor to deserialize entries.
        /// </summary>
        public TalroroLogEntry() : base() { }
        public TalroroLogEntry(Exception ex, int eventID)
            : base(ex, eventID)
        {
            //When we construct a object with an exception assume it is from an error.
            if (ex != null)
                _LogLevel = LogEntryLevels.Error;
        }
        public TalroroLogEntry(Exception ex, int eventID, ExtendedPropertyCollection extendedProperties)
            :base(ex, eventID, extendedProperties)
        {
            //When we construct a object with an exception assume it is from an error.
            if (ex != null)
                _LogLevel = LogEntryLevels.Error;
        }
        #endregion
        #region Members
        private LogEntryLevels _LogLevel;
        private string _LoggingApplication;
        private string _LoggingApplicationVersion;
        private string _LoggingApplicationCulture;
        #endregion
        #region Properties
        [XmlElement("logLevel")]
        public LogEntryLevels LogLevel
        {
            get
            {
                return _LogLevel;
            }
            set
            {
                _LogLevel = value;
            }
        }
        [XmlElement("loggingApplication")]
        public string LoggingApplication
        {
            // Looked up lazily and cached. Null or empty counts as unset, so a blank result is
            // retried on every read, including during serialization.
            get
            {
                if (string.IsNullOrEmpty(_LoggingApplication))
                {
                    try
                    {
                        // Get from App.Config.
                        _LoggingApplication = ConfigurationManager.AppSettings["ErrorApplication"];
                    }
                    catch
                    {
                    }
                    // The app setting wins and the product name is only a fallback. Both lookups
                    // swallow failures, so this can return null.
                    if (string.IsNullOrEmpty(_LoggingApplication))
                    {
                        // If the AppSetting dosnt exist, try to get the application name from Application.
                        try
                        {
                            _LoggingApplication = Application.ProductName;
                        }
                        catch
                        {
                            // Leave the value blank, different application types can access this in different ways.
                        }
                    }
                }
                return _LoggingApplication;
            }
            // Assigning null or empty does not stick, because the next read repeats the lookup.
            set
            {
                _LoggingApplication = value;
            }
        }
        [XmlElement("loggingApplicationVersion")]
        public string LoggingApplicationVersion
        {
            get
            {
                if (string.IsNullOrEmpty(_LoggingApplicationVersion))
                {
                    try
                    {
                        // Try and get the version from the application, stip any *.*.*.* to get the real version.
                        _LoggingApplicationVersion = (new Version((Application.ProductVersion))).ToString();
                    }
                    catch
                    {
                        // Leave the value empty, we cant put a false version number in, thats what testing is for.
                    }
                }
                return _LoggingApplicationVersion;
            }
            set
            {
                _LoggingApplicationVersion = value;
            }
        }
        [XmlElement("loggingApplicationCulture")]
        public string LoggingApplicationCulture
        {
            get
            {
                if (string.IsNullOrEmpty(_LoggingApplicationCulture))
                {
                    try
                    {
                        // Taken from the current input language rather than the thread culture.
                        _LoggingApplicationCulture = Application.CurrentInputLanguage.Culture.Name;
                    }
                    catch
                    {
                        // Just leave it blank.
                    }
                }
                return _LoggingApplicationCulture;
            }
            set
            {
                _LoggingApplicationCulture = value;
            }
        }
        #endregion
    }
}
