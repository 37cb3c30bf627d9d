/*
 * Checks that handled exceptions are written to the event log file with their category, their
 * exception data and extra properties. Each test tags its exception with a new Guid marker and
 * then reads back only the log entries that contain it, so entries from other tests or earlier
 * runs do not interfere.
 */
using System;
using System.IO;
using System.Linq;
using SyteVia.Common;
using SyteVia.Common.Logging;
using SyteVia.DriverDetective.ExceptionLogging;
using SyteVia.DriverDetective.ExceptionLogging.CustomExceptions;
using Xunit;

namespace SelroRex.Tests
{
    /// <summary>Handled exceptions and the event log.</summary>
    public class ExceptionLoggingTests
    {
        /// <summary>The event log entries that hold the marker.</summary>
        internal static string EventLogEntries(string marker)
        {
            string log = File.Exists(EventLogNotifier.LogFilePath) ? File.ReadAllText(EventLogNotifier.LogFilePath) : string.Empty;
            // Splitting on the closing tag gives one chunk per entry; chunks that hold the marker
            // are joined back together without their closing tags.
            return string.Join("", log.Split(new[] { "</LogEntry>" }, StringSplitOptions.None).Where(e => e.Contains(marker)));
        }

        /// <summary>The one event log entry that holds the marker.</summary>
        private static string EventLogEntry(string marker)
        {
            string entries = EventLogEntries(marker);
            // Exactly one entry may hold the marker, which catches an exception that is logged
            // twice.
            Assert.Single(entries.Split(new[] { "<LogEntry" }, StringSplitOptions.RemoveEmptyEntries).Where(e => e.Contains(marker)));
            return entries;
        }

        [Fact]
        public void HandledExceptionBecomesOneEventLogEntry()
        {
            string marker = Guid.NewGuid().ToString();
            var ex = new InvalidOperationException(marker);
            ExceptionUtility.SetExceptionData(ex, "DownloadFolder", "/nowhere");
            var properties = new ExtendedPropertyCollection();
            properties.Add("Screen", "results");

            ExceptionUtility.HandleException(ex, "Client", properties);

            string entry = EventLogEntry(marker);
            Assert.Contains("<category>Client</category>", entry);
            Assert.Contains("DownloadFolder: /nowhere", entry);
            Assert.Contains("<property key=\"Screen\">results</property>", entry);
        }

        [Fact]
        public void ExceptionTypeFollowsTheException()
        {
            string marker = Guid.NewGuid().ToString();
            // The wrapped connection exception is expected to be logged under its inner
            // exception's category, not the wrapper's.
            new ApplicationUpdateRequiredException(new WebServiceConnectionException(new System.Net.WebException(marker))).HandleException("Other");
            new InvalidHandleException(ExceptionTypes.InvalidHandle, marker + "h").HandleException("Other");
            // The trailing newline keeps this marker from also matching the second entry, whose
            // message is the marker followed by h.
            Assert.Contains("<category>WebServiceConnectionError</category>", EventLogEntry(marker + "\n"));
            Assert.Contains("<category>InvalidHandle</category>", EventLogEntry(marker + "h"));
        }
    }
}
