using System;
using System.IO;
using System.Text;
using SyteVia.DriverDetective.ExceptionLogging;

namespace SyteVia.Common.Logging
{
    /// <summary>
    /// Writes handled exceptions to this machine's event log: a log file in the user's local application data.
    /// </summary>
    public class EventLogNotifier : INotificationProvider
    {
        /// <summary>
        /// This static lock is shared by all instances, so entries written from several threads of
        /// this process do not interleave. It does not coordinate other processes that write the
        /// same file.
        /// </summary>
        private static readonly object _SyncLock = new object();

        /// <summary>
        /// Gets the event log file.
        /// </summary>
        public static string LogFilePath
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SyteVia", "EventLog.xml"); }
        }

        #region INotificationProvider Members

        /// <summary>
        /// Writes an exception to the event log.
        /// </summary>
        public void Notify(Exception ex, ExceptionTypes exceptionType, ExtendedPropertyCollection extendedProperties)
        {
            Notify(new LogEntry(ex, (int)exceptionType, extendedProperties));
        }

        /// <summary>
        /// Writes a log entry to the event log.
        /// </summary>
        public void Notify(LogEntry logEntry)
        {
            lock (_SyncLock)
            {
                // Created on every write so the first entry also works on a fresh profile. The
                // call does nothing when the folder exists.
                Directory.CreateDirectory(Path.GetDirectoryName(LogFilePath));
                // Each entry is appended and followed by a newline. Earlier entries are never
                // rewritten or trimmed.
                File.AppendAllText(LogFilePath, logEntry.ToXML() + Environment.NewLine, Encoding.UTF8);
            }
        }

        #endregion
    }
}
