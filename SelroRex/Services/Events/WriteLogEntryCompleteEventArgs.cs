using System;

namespace SelroRex.Services.Events
{
    /// <summary>
    /// Completion data for a log write, holding only the exception, which is null when none was
    /// given.
    /// </summary>
    public class WriteLogEntryCompleteEventArgs : EventArgs
    {
        public WriteLogEntryCompleteEventArgs() {}

        public WriteLogEntryCompleteEventArgs(Exception exception) : this() 
        {
            Exception = exception;
        }

        public Exception Exception { get; private set; }
    }
}
