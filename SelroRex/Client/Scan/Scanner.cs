using System;
using System.Threading;
using SyteVia.API.Collections;
using SyteVia.API.Types;
using SyteVia.Common;

namespace SelroRex.Client.Scan
{
    /// <summary>
    /// Scans this machine in the background: waits the scan delay, enumerates the devices (<see cref="DeviceScanner"/>),
    /// then asks the driver service which drivers are out of date. Its events are raised on a worker thread.
    /// </summary>
    internal class Scanner : IDisposable
    {
        #region Types

        /// <summary>
        /// The kinds of items a scan covers.
        /// </summary>
        public enum ScanItems
        {
            /// <summary>The devices and printers of this machine.</summary>
            Devices
        }

        /// <summary>
        /// Handles a scanner event.
        /// </summary>
        public delegate void ScanCallback(object sender, ScanResult e);

        #endregion

        #region Fields

        private readonly ClientWizardController _host;
        /// <summary>
        /// Guards _isCanceled and _notifier. Cancel and Dispose therefore either stop a notifier
        /// that has started, or keep Run from starting one.
        /// </summary>
        private readonly object _lock = new object();
        private int _scanDelay;
        private ScanItems _scanItems;
        private IScanNotifier _notifier;
        private bool _isCanceled;
        private string _statusMessage = string.Empty;
        private string _itemName = string.Empty;
        /// <summary>
        /// Counts every item found by this instance; nothing in this class resets it.
        /// </summary>
        private int _itemCount;

        #endregion

        #region Events

        /// <summary>Raised when the scan has ended; the result holds the scanned machine.</summary>
        public event ScanCallback ScanComplete;

        /// <summary>Raised when the scan was cancelled.</summary>
        public event ScanCallback ScanCanceled;

        /// <summary>Raised for each item found (<see cref="ItemName"/>, <see cref="ItemCount"/>).</summary>
        public event ScanCallback ItemFound;

        /// <summary>Raised when the scan failed (<see cref="StatusMessage"/> holds the message).</summary>
        public event ScanCallback ScanError;

        /// <summary>Raised with the machine sent to the driver service when the client was started with "debug".</summary>
        public event ScanCallback ViewLog;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="Scanner"/> class.
        /// </summary>
        /// <param name="host">The controller (user settings, computer, driver service).</param>
        public Scanner(ClientWizardController host)
        {
            _host = host;
        }

        #endregion

        #region Properties

        /// <summary>Gets the status message (the message of the error that stopped the scan).</summary>
        public string StatusMessage
        {
            get { return _statusMessage; }
        }

        /// <summary>Gets the name of the last item found.</summary>
        public string ItemName
        {
            get { return _itemName; }
        }

        /// <summary>Gets the number of items found so far.</summary>
        public int ItemCount
        {
            get { return _itemCount; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Sets the time to wait before the scan starts.
        /// </summary>
        /// <param name="scanDelay">The delay in milliseconds.</param>
        public void SetScanDelay(int scanDelay)
        {
            _scanDelay = scanDelay;
        }

        /// <summary>
        /// Sets the kinds of items to scan.
        /// </summary>
        public void SetScanItems(ScanItems scanItems)
        {
            _scanItems = scanItems;
        }

        /// <summary>
        /// Starts the scan on a worker thread and returns.
        /// </summary>
        public void StartAsync()
        {
            // Background, so this thread does not keep the process alive after the foreground
            // threads end.
            var thread = new Thread(Run);
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// Cancels the scan and raises <see cref="ScanCanceled"/>; later results are dropped.
        /// </summary>
        public void Cancel()
        {
            lock (_lock)
            {
                // A second Cancel, or a Cancel after Dispose, returns here, so ScanCanceled is
                // raised at most once per scanner.
                if (_isCanceled)
                {
                    return;
                }
                _isCanceled = true;
                if (_notifier != null)
                {
                    _notifier.Cancel();
                }
            }
            // Raised outside the lock so handlers do not run while holding it.
            Raise(ScanCanceled, null);
        }

        /// <summary>
        /// Builds the machine as the client knows it, without devices: manufacturer and model from the user settings,
        /// else from the machine heuristics, else as the computer reports them; the operating system.
        /// </summary>
        public static MachineData CreateMachine(ClientWizardController host)
        {
            var settings = host.GetUserSettings();
            var heuristics = settings.MachineHeuristics;
            var machine = new MachineData();
            // Settings win over heuristics, heuristics over what the computer reports; a missing
            // heuristics object or entry counts as no value.
            machine.Manufacturer = FirstOf(settings.Manufacturer, heuristics != null && heuristics.ManufacturerData != null ? heuristics.ManufacturerData.Value : null, host.GetComputer().Manufacturer);
            machine.Model = FirstOf(settings.Model, heuristics != null && heuristics.ModelData != null ? heuristics.ModelData.Value : null, host.GetComputer().Model);
            machine.OperatingSystem = OSUtility.GetOperatingSystemEnum();
            return machine;
        }

        /// <summary>
        /// Stops the scan without raising events.
        /// </summary>
        public void Dispose()
        {
            // Sets the cancel flag too, so later item and completion callbacks are dropped and a
            // later Cancel raises nothing.
            lock (_lock)
            {
                _isCanceled = true;
                if (_notifier != null)
                {
                    ((IDisposable)_notifier).Dispose();
                }
                _notifier = null;
            }
        }

        #endregion

        #region Private methods

        private void Run()
        {
            try
            {
                // Clamped because Thread.Sleep treats -1 as an infinite wait and throws for other
                // negative values; a delay of -5 becomes no wait at all.
                Thread.Sleep(Math.Max(0, _scanDelay));
                lock (_lock)
                {
                    // Checked under the lock after the delay, so a Cancel or Dispose during the
                    // wait keeps the device scan from ever starting.
                    if (_isCanceled)
                    {
                        return;
                    }
                    _notifier = new DeviceScanner(_host.GetUserSettings().IncludeUnPlugged);
                    _notifier.AddCompletedHandler(OnScanCompleted);
                    _notifier.Start(new Action<string>(OnItemFound));
                }
            }
            catch (Exception ex)
            {
                // Any failure before the device scan starts is reported through ScanError.
                Fail(ex);
            }
        }

        private void OnItemFound(string itemName)
        {
            // Items reported after Cancel or Dispose are ignored.
            if (_isCanceled)
            {
                return;
            }
            _itemName = itemName;
            _itemCount++;
            Raise(ItemFound, null);
        }

        private void OnScanCompleted(bool cancelled, DeviceDictionary devices, Exception error)
        {
            // After Cancel or Dispose both a result and an error are dropped.
            if (_isCanceled)
            {
                return;
            }
            if (error != null)
            {
                Fail(error);
                return;
            }
            try
            {
                var machine = CreateMachine(_host);
                //Each device keeps the class it is listed under (hidden devices: the unplugged class)
                foreach (var className in devices.Classes)
                {
                    foreach (var device in devices[className])
                    {
                        device.Class = className;
                    }
                }
                machine.Devices = devices.Devices;
                // ViewLog carries the machine exactly as it is about to be sent, devices and
                // classes included.
                if (_host.IsDebugRequested())
                {
                    Raise(ViewLog, machine);
                }

                var computer = _host.GetComputer();
                var results = _host.GetDriverService().GetDriverUpdates(_host.ApiKey, computer.UserToken, computer.MachineToken, machine);
                // Checked again because Cancel can arrive while the driver service call runs;
                // handlers then see only ScanCanceled, never ScanComplete.
                if (!_isCanceled)
                {
                    Raise(ScanComplete, results);
                }
            }
            catch (Exception ex)
            {
                Fail(ex);
            }
        }

        private void Fail(Exception ex)
        {
            ExceptionUtility.HandleException(ex, "Client");
            // Set before raising so ScanError handlers can read StatusMessage.
            _statusMessage = ex.Message;
            Raise(ScanError, null);
        }

        private void Raise(ScanCallback handler, MachineData machine)
        {
            if (handler != null)
            {
                handler(this, new ScanResult(machine));
            }
        }

        /// <summary>
        /// Returns the first value that is neither null nor empty, else string.Empty, never null:
        /// FirstOf("", null, "X") gives "X".
        /// </summary>
        private static string FirstOf(params string[] values)
        {
            foreach (var value in values)
            {
                if (!string.IsNullOrEmpty(value))
                {
                    return value;
                }
            }
            return string.Empty;
        }

        #endregion
    }
}
