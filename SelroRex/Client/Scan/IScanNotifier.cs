using System;
using SyteVia.API.Collections;

namespace SelroRex.Client.Scan
{
    /// <summary>
    /// Called when a scan of one kind of item ends: cancelled, with the items found, or with the error that stopped it.
    /// </summary>
    internal delegate void ScanCompletedHandler(bool cancelled, DeviceDictionary devices, Exception error);

    /// <summary>
    /// A scan of one kind of item (<see cref="Scanner.ScanItems"/>) that runs in the background.
    /// </summary>
    internal interface IScanNotifier
    {
        /// <summary>
        /// Starts the scan; <paramref name="progressCallback"/> is called with the name of each item found.
        /// </summary>
        void Start(Delegate progressCallback);

        /// <summary>
        /// Cancels a running scan.
        /// </summary>
        void Cancel();

        /// <summary>
        /// Adds a handler called when the scan ends.
        /// </summary>
        void AddCompletedHandler(ScanCompletedHandler handler);
    }
}
