using System;
using System.Xml.Serialization;
using SyteVia.API.Common.Serialization;
using SyteVia.Common;

namespace SyteVia.DriverDetective.ExceptionLogging
{
    /// <summary>
    /// A log entry built from an exception, an event id and extended properties.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(WebExceptionData))]
    public class LogEntry : SerializationBase
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="LogEntry"/> class.
        /// </summary>
        public LogEntry()
        {
            // DateTime.Now is local time, not UTC. XmlSerializer also runs this constructor and
            // then overwrites both values with the stored ones.
            TimeStamp = DateTime.Now;
            MachineName = Environment.MachineName;
        }

        /// <summary>
        /// Initializes a new log entry for an exception.
        /// </summary>
        /// <param name="ex">The exception.</param>
        /// <param name="eventID">The event id (an <see cref="ExceptionTypes"/> value).</param>
        public LogEntry(Exception ex, int eventID) : this(ex, eventID, null)
        {
        }

        /// <summary>
        /// Initializes a new log entry for an exception, with extended properties.
        /// </summary>
        /// <param name="ex">The exception.</param>
        /// <param name="eventID">The event id (an <see cref="ExceptionTypes"/> value).</param>
        /// <param name="extendedProperties">The extended properties, or null.</param>
        public LogEntry(Exception ex, int eventID, ExtendedPropertyCollection extendedProperties) : this()
        {
            EventID = eventID;
            // A number that is not an ExceptionTypes member gives its digits as the category, so 7
            // becomes "7".
            Category = ((ExceptionTypes)eventID).ToString();
            // Never null after this, so callers can add properties without checking.
            ExtendedProperties = extendedProperties ?? new ExtendedPropertyCollection();
            // With a null exception, Message, Exception and Details stay null. Only the event id,
            // category, time and machine are set.
            if (ex != null)
            {
                Message = ex.Message;
                // A WebException gets WebExceptionData so its status and proxy flag are kept. The
                // XmlInclude on this class lets the serializer write that derived type through the
                // ExceptionData property.
                Exception = ex is System.Net.WebException ? new WebExceptionData((System.Net.WebException)ex) : new ExceptionData(ex);
                Details = ExceptionUtility.GetExceptionString(ex);
            }
        }

        #endregion

        #region Properties

        /// <summary>The event id.</summary>
        [XmlElement("eventID")]
        public int EventID { get; set; }

        /// <summary>The category (the name of the exception type).</summary>
        [XmlElement("category")]
        public string Category { get; set; }

        /// <summary>When the entry was made.</summary>
        [XmlElement("timeStamp")]
        public DateTime TimeStamp { get; set; }

        /// <summary>The machine the entry was made on.</summary>
        [XmlElement("machineName")]
        public string MachineName { get; set; }

        /// <summary>The exception message.</summary>
        [XmlElement("message")]
        public string Message { get; set; }

        /// <summary>The exception captured for XML.</summary>
        [XmlElement("exception")]
        public ExceptionData Exception { get; set; }

        /// <summary>The full exception text: inner exceptions and data.</summary>
        [XmlElement("details")]
        public string Details { get; set; }

        /// <summary>The extended properties.</summary>
        [XmlArray("extendedProperties")]
        [XmlArrayItem("property")]
        public ExtendedPropertyCollection ExtendedProperties { get; set; }

        #endregion
    }
}
