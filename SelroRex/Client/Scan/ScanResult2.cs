/*
 * Holds one scan's outcome: a payload map, a success flag and an exception. All three are set only
 * in the constructor and are read through getters, with no check tying the flag to the error.
 */
namespace SelroRex.Client.Scan
{
    using SelroRex.Client.Collections;
    using System;

    internal class ScanResult2
    {
        private ArrayListMap _Payload;
        private bool _Succeeded;
        private Exception _Error;

        public ScanResult2(ArrayListMap payload, bool succeeded, Exception error)
        {
            this._Payload = payload;
            this._Succeeded = succeeded;
            this._Error = error;
        }

        public ArrayListMap GetPayload() =>
            this._Payload;

        public bool GetSucceeded() =>
            this._Succeeded;

        public Exception GetError() =>
            this._Error;
    }
}
