/*
 * Unwrapped WCF message body that carries a single log entry, with optional user and machine
 * tokens passed to the base request.
 */
using SelroRex.Logging;
using System.ServiceModel;

namespace SelroRex.Services.Messages
{
    [MessageContract(IsWrapped = false, WrapperNamespace = "http://api.sytevia.types/2010/9")]
    public class LogEntryRequest : SyteVia.API.Services.Messages.APIMessageRequest
    {
        public LogEntryRequest() { }

        public LogEntryRequest(string apiKey, TalroroLogEntry logEntry) : base(apiKey) { LogEntry = logEntry; }
        public LogEntryRequest(string apiKey, string userToken, string machineToken, TalroroLogEntry logEntry) : base(apiKey, userToken, machineToken) { LogEntry = logEntry; }

        private TalroroLogEntry _logEntry;
        /// <summary>
        /// Unlike the other message members here, this element sets no Namespace, so it takes the
        /// contract's default namespace.
        /// </summary>
        [MessageBodyMember(Name = "logEntry", Order = 1)]
        public TalroroLogEntry LogEntry { get { return _logEntry; } set { _logEntry = value; } }
    }
}
