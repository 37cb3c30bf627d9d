/*
 * Sends log entries to the SelroRex web service, and falls back to the event log when sending
 * fails. The constructor creates one service client per notifier and subscribes to its
 * write-completion event. Notify(Exception, …) handles only one exception type: it wraps the
 * exception in a TalroroLogEntry and passes it to Notify(LogEntry). Notify(LogEntry) reads the API
 * key and the user and machine tokens from the static client configuration and calls
 * WriteLogEntry. Errors thrown during sending are written to an EventLogNotifier. Errors reported
 * later through the completion event are also written there, and the user is shown a message box
 * as well.
 */
using System;
using System.Windows.Forms;
using SelroRex.Services.Events;
using SyteVia.DriverDetective.ExceptionLogging;
using SyteVia.DriverDetective.ExceptionLogging.CustomExceptions;
using SyteVia.Common.Client;
using SyteVia.Common.Logging;
using SyteVia.API.Configuration;

namespace SelroRex.Logging
{
    public class WSLogNotifier : INotificationProvider
    {
        public WSLogNotifier() : base()
        {
            SelroRexService = new SelroRex.Services.SelroRexService();
            // Without this subscription, write failures that arrive through the completion event
            // would be neither logged nor shown to the user.
            SelroRexService.WriteLogEntryComplete += new WriteLogEntryCompleteEventHandler(SelroRexService_WriteLogEntryComplete);
        }
        #region Members
        private SelroRex.Services.SelroRexService _SelroRexService;
        #endregion
        #region Properties
        private SelroRex.Services.SelroRexService SelroRexService
        {
            get
            {
                return _SelroRexService;
            }
            set
            {
                _SelroRexService = value;
            }
        }
        #endregion
        #region INotificationProvider Members      
        public void Notify(Exception ex, ExceptionTypes exceptionType, ExtendedPropertyCollection extendedProperties)
        {
            // Only WebServiceConnectionError is forwarded, so exceptions of any other type fall
            // through the switch and are dropped without a log entry.
            switch (exceptionType)
            {
                case ExceptionTypes.WebServiceConnectionError:
                    {
                        // The enum value doubles as the event ID, and because ex is passed in, the
                        // entry's level becomes Error whenever ex is non-null.
                        TalroroLogEntry logEntry = new TalroroLogEntry(ex, (int)exceptionType, extendedProperties);
                        Notify(logEntry);
                        break;
                    }
            }
        }
        public void Notify(LogEntry logEntry)
        {
            try
            {
                // The `as` cast yields null when the configured instance is not an APIConfig; the
                // code then sends empty strings for the key and for both tokens instead of
                // failing.
                APIConfig staticConfig = ClientStaticConfigBase.Instance as APIConfig;

                #region Obtain User and Machine Token
                string userToken = string.Empty;
                string machineToken = string.Empty;
                if (staticConfig != null)
                {
                    // Get the user and machine token from the assembly.
                    ComputerInfo computerInfo =
                        new ComputerInfo
                        (staticConfig.DistributorName,
                         staticConfig.ProductName,
                         staticConfig.LicenseFileName
                        );
                    userToken = computerInfo.UserToken;
                    machineToken = computerInfo.MachineToken;
                }
                #endregion

                SelroRexService.WriteLogEntry(staticConfig != null ? staticConfig.APIKey : string.Empty, userToken, machineToken, logEntry);
            }
            catch (Exception ex)
            {
                // Create an EventLog notifier and log the exception
                EventLogNotifier eventLogNotifier = new EventLogNotifier();
                // Failures from building ComputerInfo or from calling WriteLogEntry are logged as
                // LoggingWriteError and not rethrown, so the caller goes on after a failed send.
                eventLogNotifier.Notify(
                    ex,
                    ExceptionTypes.LoggingWriteError,
                    null
                    );
            }
        }
        #endregion
        #region Event Handlers
        void SelroRexService_WriteLogEntryComplete(object sender, WriteLogEntryCompleteEventArgs e)
        {
            // A null Exception means the write succeeded, so the handler does nothing.
            if (e.Exception != null)
            {
                // Create an EventLog notifier and log the exception
                EventLogNotifier eventLogNotifier = new EventLogNotifier();
                eventLogNotifier.Notify(
                    e.Exception,
                    ExceptionTypes.LoggingWriteError,
                    null
                    );
                // The handler has already written to the event log. This block only informs the
                // user, so a null configuration instance or a bad format string is swallowed
                // rather than thrown out of the handler.
                try
                {
                    ClientStaticConfigBase staticConfig = ClientStaticConfigBase.Instance;
                    // The format arguments fill the resource placeholders in order: {0} is a
                    // newline, then {1} is the product, {2} the distributor and {3} the support
                    // email.
                    MessageBox.Show(string.Format(
                        Communication.Properties.Resources.TransmissionError,
                        Environment.NewLine,
                        staticConfig.ProductName,
                        staticConfig.DistributorName,
                        staticConfig.SupportEmail
                        ),
                        Communication.Properties.Resources.TransmissionErrorCaption,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Asterisk
                        );
                }
                catch { }
            }
        }
        #endregion
    }
}
