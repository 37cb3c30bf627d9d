using System;
using SyteVia.API.Types;

namespace SelroRex.Client.Scan
{
    /// <summary>
    /// The data of a <see cref="Scanner"/> event: the scanned machine, once it is known.
    /// </summary>
    internal class ScanResult : EventArgs
    {
        /// <summary>
        /// Null for the ItemFound, ScanCanceled and ScanError events; the scanner passes a machine
        /// only with ScanComplete and ViewLog.
        /// </summary>
        private readonly MachineData _results;

        /// <summary>
        /// Initializes a new instance of the <see cref="ScanResult"/> class.
        /// </summary>
        /// <param name="results">The scanned machine, or null.</param>
        public ScanResult(MachineData results)
        {
            _results = results;
        }

        /// <summary>
        /// Gets the scanned machine (its devices, the out-of-date ones marked), or null.
        /// </summary>
        public MachineData Results
        {
            get { return _results; }
        }
    }
}
