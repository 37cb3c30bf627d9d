/*
 * Scans the machine's devices through SetupAPI on a BackgroundWorker and builds Device records
 * grouped by class in a DeviceDictionary. Start hands a progress delegate to the worker, and
 * DoWork asks Config Manager to re-enumerate the device tree before EnumerateDevices runs.
 * EnumerateDevices first scans present devices and the selected printer drivers from
 * PrinterScanner. When hidden scanning is on, it then scans all installed devices and files the
 * new ones as unplugged. GetDevice reads each device's SetupAPI properties and takes driver
 * details from the device's driver key under Control\Class, falling back to the DriverVer entry of
 * its INF file. Each newly added device's description goes to the progress delegate, the
 * completion handlers get the dictionary, a cancellation flag or the error, and Dispose cancels
 * the worker and closes the open registry keys.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using SyteVia.API.Collections;
using SyteVia.API.Types;
using SyteVia.Common;
using SyteVia.Common.Windows.SystemLayer;
using SyteVia.DriverDetective.ExceptionLogging;
using SyteVia.DriverDetective.ExceptionLogging.CustomExceptions;
using Microsoft.Win32;
using SelroRex.Client.Properties;

namespace SelroRex.Client.Scan
{
    /// <summary>
    /// A scan must be started with Start and may be stopped with Cancel; results arrive only
    /// through the handlers registered with AddCompletedHandler. GetPrinterDevicesByPath works
    /// apart from the worker and runs on the caller's thread.
    /// </summary>
    internal class DeviceScanner : IScanNotifier, IDisposable
    {
        private const string RegistryPathEnum = @"SYSTEM\CurrentControlSet\Enum";
        /// <summary>
        /// Opened relative to HKEY_LOCAL_MACHINE as ClassesKey. Both class GUID subkeys and the
        /// driver keys returned by SPDRP_DRIVER are opened beneath it.
        /// </summary>
        private const string RegistryPathClass = @"SYSTEM\CurrentControlSet\Control\Class";
        private const string RegistryPathPrinters = @"SYSTEM\CurrentControlSet\Control\Print\Environments";
        /// <summary>
        /// Sleep after every progress report, so a scan of N reported devices takes at least N
        /// times this many milliseconds.
        /// </summary>
        private const int DeviceFoundDelayMs = 50;

        public const int DigcfPresentFlag = 2;
        public const int ClassTimeoutMs = 1500;
        public const int ScanRetryCount = 12;
        public const int NoFlags = 0;
        public const int RegistryMaxDepth = 4;
        public const int DefaultFlag = 1;
        public const int PrinterClassIndex = 9;
        public const int GenericErrorCode = 34;
        public const int InfLineLimit = 7;
        public const int DefaultBufferSize = 11;
        public const int HardwareIdCount = 8;
        public const int CompatibleIdCount = 4;
        public const int IncrementStep = 13;
        public const int DriverDateLength = 22;
        public const int ValidationStep = 28;
        public const int ScanStep = 18;
        public const int ErrorStep = 14;
        public const int IndexStep = 17;
        public const int InstanceIdFlag = 2;
        public const int InstanceIdCapacity = 200;

        /// <summary>
        /// DIGCF_PRESENT limits the set to devices currently attached, and DIGCF_ALLCLASSES makes
        /// SetupDiGetClassDevs ignore the class GUID and return every setup class.
        /// </summary>
        private const uint DIGCF_PRESENT = 2;
        private const uint DIGCF_ALLCLASSES = 4;

        /// <summary>
        /// SetupAPI SPDRP_* property codes, passed to SetupDiGetDeviceRegistryProperty by
        /// GetDeviceProperty and GetStringDevicePropertyMultiString.
        /// </summary>
        private const int SPDRP_DEVICEDESC = 0;
        private const int SPDRP_HARDWAREID = 1;
        private const int SPDRP_COMPATIBLEIDS = 2;
        private const int SPDRP_SERVICE = 4;
        private const int SPDRP_CLASS = 7;
        private const int SPDRP_CLASSGUID = 8;
        private const int SPDRP_DRIVER = 9;
        private const int SPDRP_MFG = 11;
        private const int SPDRP_FRIENDLYNAME = 12;

        /// <summary>
        /// Byte size of every property buffer. A property that does not fit makes the API call
        /// fail, and it is then read as empty or null.
        /// </summary>
        private const int PropertyBufferSize = 1500;
        /// <summary>
        /// CR_SUCCESS is compared with the Config Manager result in DoWork. The two Win32 codes are
        /// compared with GetLastWin32Error after SetupDiEnumDeviceInfo fails.
        /// </summary>
        private const int CR_SUCCESS = 0;
        private const int ERROR_INVALID_HANDLE = 6;
        private const int ERROR_NO_MORE_ITEMS = 259;

        /// <summary>
        /// Setup class GUID of system devices. GetDevice drops devices of this class when
        /// _includeSystemDevices is false, comparing without regard to case.
        /// </summary>
        private const string SystemClassGuid = "{4D36E97D-E325-11CE-BFC1-08002BE10318}";

        /// <summary>
        /// GetDevice drops a device unless its first hardware ID begins with one of these
        /// enumerator prefixes. For example, "PCI\VEN_1234&amp;DEV_5678" passes and "ROOT\X" is
        /// rejected.
        /// </summary>
        private Regex _cDeviceVendorPattern = new Regex(@"^acpi|^hid|^pci|^usb|^dot4|^hdaudio|^ide|^monitor|^sbp2|^scsi|^scanner|^pcmcia|^wsdprint|^display|^video|^lpt|^sd|^bluetooth|^flashmedia|^bthenum|^nmwcd", RegexOptions.IgnoreCase);
        /// <summary>
        /// A device whose first hardware ID starts with one of these prefixes is kept but marked
        /// IsSystem.
        /// </summary>
        private Regex _cSkipPattern = new Regex(@"^sbp2|^ide|^scsi", RegexOptions.IgnoreCase);
        private Regex _cVendorDeviceRegex = new Regex(@"(?:vi(?:d_|d)|ve(?:n_|n))(\w{4}).*(?:pi(?:d_|d)|de(?:v_|v))(\w{4})(?:.*(?:subsy(?:s_|s))(\w{8}))?", RegexOptions.IgnoreCase);
        /// <summary>
        /// Splits an INF line at its first '=': group 1 is the key text and group 2 is everything
        /// after it.
        /// </summary>
        private Regex _cValueRegex = new Regex(@"^\s*(?!;)\s*([^=]*)\s*=\s*(.*)\s*$", RegexOptions.IgnoreCase);
        /// <summary>
        /// Matches an INF section header with an optional trailing ';' comment; group 1 is the
        /// section name. For example, "[Version] ; x" yields "Version".
        /// </summary>
        private Regex _cVariableRegex = new Regex(@"^\s*(?!;)\s*\[\s*(.*[^\s*])\s*]\s*(;.*)?$", RegexOptions.IgnoreCase);
        /// <summary>
        /// Matches a whole value of the form %name%, with group 1 as the name. Callers uppercase
        /// the value first, and ReadInfValues uppercases the Strings keys, so the lookup ignores
        /// case.
        /// </summary>
        private Regex _cVariableStringRegex = new Regex(@"^%(.*)%$", RegexOptions.IgnoreCase);
        private bool _includeSystemDevices = true;

        /// <summary>
        /// Set by each GetInfDriverVersion call and read afterwards by GetDevice to resolve %name%
        /// tokens. It therefore holds the Strings section of the most recently read INF.
        /// </summary>
        private Hashtable _infStrings;
        private Hashtable _infVersion;
        private RegistryKey _controlKey;
        private bool _Disposed;

        [DllImport("setupapi.dll", SetLastError = true)]
        private static extern bool SetupDiGetClassDescription(Guid classGuid, StringBuilder classDescription, uint classDescriptionSize, out uint requiredSize);

        [DllImport("setupapi.dll")]
        public static extern bool SetupDiClassGuidsFromName(string className, ref Guid classGuidList, uint classGuidListSize, ref uint requiredSize);

        [DllImport("setupapi.dll")]
        public static extern IntPtr SetupDiGetClassDevs(ref Guid classGuid, uint enumerator, IntPtr hwndParent, uint flags);

        [DllImport("setupapi.dll", SetLastError = true)]
        public static extern bool SetupDiEnumDeviceInfo(IntPtr deviceInfoSet, uint memberIndex, DeviceInfoData deviceInfoData);

        [DllImport("setupapi.dll")]
        public static extern bool SetupDiDestroyDeviceInfoList(IntPtr deviceInfoSet);

        [DllImport("setupapi.dll")]
        public static extern bool SetupDiGetDeviceRegistryProperty(IntPtr deviceInfoSet, DeviceInfoData deviceInfoData, int property, int propertyRegDataType, byte[] propertyBuffer, int propertyBufferSize, out int requiredSize);

        [DllImport("setupapi.dll")]
        public static extern bool SetupDiGetDeviceInstanceId(IntPtr deviceInfoSet, DeviceInfoData deviceInfoData, StringBuilder deviceInstanceId, int deviceInstanceIdSize, out int requiredSize);

        private ScanCompletedHandler _completedHandler;

        /// <summary>
        /// Lock-free add: if another thread replaced the delegate between the read and the
        /// CompareExchange, the exchange returns the newer value and the loop retries with it, so
        /// no concurrent registration is lost.
        /// </summary>
        public void AddCompletedHandler(ScanCompletedHandler handler)
        {
            ScanCompletedHandler current = this._completedHandler;
            ScanCompletedHandler expected;
            do
            {
                expected = current;
                current = Interlocked.CompareExchange<ScanCompletedHandler>(ref this._completedHandler, (ScanCompletedHandler)Delegate.Combine(expected, handler), expected);
            }
            while (current != expected);
        }

        /// <summary>
        /// Same compare-and-swap loop as AddCompletedHandler, using Delegate.Remove to drop one
        /// registration.
        /// </summary>
        public void RemoveCompletedHandler(ScanCompletedHandler handler)
        {
            ScanCompletedHandler current = this._completedHandler;
            ScanCompletedHandler expected;
            do
            {
                expected = current;
                current = Interlocked.CompareExchange<ScanCompletedHandler>(ref this._completedHandler, (ScanCompletedHandler)Delegate.Remove(expected, handler), expected);
            }
            while (current != expected);
        }

        /// <summary>
        /// The handler is copied to a local first, so a removal on another thread between the null
        /// check and the call cannot leave a null delegate to invoke.
        /// </summary>
        private void RaiseUpdateEvent(bool cancelled, DeviceDictionary devices, Exception error)
        {
            ScanCompletedHandler completedHandler = this._completedHandler;
            if (completedHandler == null)
            {
                return;
            }
            completedHandler(cancelled, devices, error);
        }

        /// <summary>
        /// The delegate becomes DoWorkEventArgs.Argument, is cast back to Delegate and is invoked
        /// with each reported device's description. BackgroundWorker throws if RunWorkerAsync is
        /// called while a scan is still running.
        /// </summary>
        public void Start(Delegate progressCallback)
        {
            this.BackgroundWorker.RunWorkerAsync(progressCallback);
        }

        /// <summary>
        /// Only sets CancellationPending; the scan loops poll it and stop at their next check. The
        /// handlers are then called with cancelled set to true.
        /// </summary>
        public void Cancel()
        {
            if (this.BackgroundWorker == null)
            {
                return;
            }
            if (this.BackgroundWorker.IsBusy)
            {
                this.BackgroundWorker.CancelAsync();
            }
        }

        private BackgroundWorker _BackgroundWorker;

        private BackgroundWorker BackgroundWorker
        {
            get
            {
                return this._BackgroundWorker;
            }
            set
            {
                this._BackgroundWorker = value;
            }
        }

        private RegistryKey _ClassesKey;

        private RegistryKey ClassesKey
        {
            get
            {
                return this._ClassesKey;
            }
            set
            {
                this._ClassesKey = value;
            }
        }

        private bool _ScanHiddenDevices;

        private bool ScanHiddenDevices
        {
            get
            {
                return this._ScanHiddenDevices;
            }
            set
            {
                this._ScanHiddenDevices = value;
            }
        }

        public DeviceScanner(bool scanHiddenDevices)
            : this(scanHiddenDevices, true)
        {
        }

        private CultureInfo _UICulture;

        /// <summary>
        /// ClassesKey is opened once here and held until Dispose. The worker handlers are wired
        /// here, so every public constructor chains to this one.
        /// </summary>
        public DeviceScanner(bool scanHiddenDevices, bool includeSystemDevices)
        {
            this.ScanHiddenDevices = scanHiddenDevices;
            this._includeSystemDevices = includeSystemDevices;

            this.ClassesKey = Registry.LocalMachine.OpenSubKey(RegistryPathClass);
            this.BackgroundWorker = new BackgroundWorker();
            this.BackgroundWorker.WorkerReportsProgress = false;
            this.BackgroundWorker.WorkerSupportsCancellation = true;
            this.BackgroundWorker.RunWorkerCompleted += this.BackgroundWorker_RunWorkerCompleted;
            this.BackgroundWorker.DoWork += this.BackgroundWorker_DoWork;
        }

        public DeviceScanner(bool scanHiddenDevices, CultureInfo uiCulture)
            : this(scanHiddenDevices, true, uiCulture)
        {
        }

        /// <summary>
        /// The culture is stored after the chained constructor and applied on the worker thread in
        /// DoWork.
        /// </summary>
        public DeviceScanner(bool scanHiddenDevices, bool includeSystemDevices, CultureInfo uiCulture)
            : this(scanHiddenDevices, includeSystemDevices)
        {
            this._UICulture = uiCulture;
        }

        /// <summary>
        /// Runs on a thread-pool thread. The UI culture is set so the Resources strings used during
        /// the scan (unknown device, unplugged devices, scan error) come out localized, and a
        /// failure to set it is ignored.
        /// </summary>
        private void BackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            if (this._UICulture != null)
            {
                try
                {
                    Thread.CurrentThread.CurrentUICulture = this._UICulture;
                }
                catch { }
            }
            try
            {
                IntPtr rootNode = IntPtr.Zero;
                // A null device ID locates the root of the device tree. Re-enumerating from it
                // lets newly attached devices show up; any failure is ignored so the scan still
                // runs.
                var result = NativeMethods.CM_Locate_DevNode(ref rootNode, null, 0);
                if (result == CR_SUCCESS)
                {
                    NativeMethods.CM_Reenumerate_DevNode(rootNode, 0);
                }
            }
            catch
            {
            }
            // Whatever EnumerateDevices returns, including null on cancellation, becomes e.Result.
            e.Result = this.EnumerateDevices((BackgroundWorker)sender, e);
        }

        /// <summary>
        /// Error and Cancelled are tested before Result is read, because reading
        /// RunWorkerCompletedEventArgs.Result throws when either is set. An error is reported with
        /// cancelled set to true and no devices.
        /// </summary>
        private void BackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                this.RaiseUpdateEvent(true, null, e.Error);
                return;
            }
            if (e.Cancelled)
            {
                this.RaiseUpdateEvent(e.Cancelled, null, null);
                return;
            }
            this.RaiseUpdateEvent(e.Cancelled, (DeviceDictionary)e.Result, null);
        }

        /// <summary>
        /// The callback is invoked by reflection with a single string argument, so its method must
        /// take exactly one parameter that accepts the description.
        /// </summary>
        private void SendDeviceUpdate(Device device, Delegate progressCallback)
        {
            progressCallback.Method.Invoke(progressCallback.Target, new object[]
            {
                device.Description
            });
            Thread.Sleep(DeviceFoundDelayMs);
        }

        /// <summary>
        /// The first pass uses DIGCF_PRESENT. The optional second pass uses DIGCF_ALLCLASSES alone,
        /// so it also sees devices that are installed but not attached, and only those missing from
        /// the first pass are merged in.
        /// </summary>
        private DeviceDictionary EnumerateDevices(BackgroundWorker worker, DoWorkEventArgs args)
        {
            var deviceDictionary = this.EnumerateDevicesSetupDi(worker, args, false);
            if (worker.CancellationPending)
            {
                args.Cancel = true;
                return null;
            }
            if (!this.ScanHiddenDevices)
            {
                return deviceDictionary;
            }

            var hiddenDevices = this.EnumerateDevicesSetupDi(worker, args, true);
            if (worker.CancellationPending)
            {
                args.Cancel = true;
                return null;
            }

            // The hidden pass did not report progress itself (OnDeviceFound returns early when
            // hidden), so each unplugged device is reported here once it is merged.
            foreach (var hiddenDevice in hiddenDevices.Devices)
            {
                if (worker.CancellationPending)
                {
                    args.Cancel = true;
                    return null;
                }
                if (deviceDictionary.Exists(hiddenDevice))
                {
                    continue;
                }
                // Unplugged devices go under the localized UnpluggedDevices category rather than
                // their own class name, and are reported only when Add returns true.
                if (!deviceDictionary.Add(Resources.UnpluggedDevices, hiddenDevice))
                {
                    continue;
                }
                this.SendDeviceUpdate(hiddenDevice, (Delegate)args.Argument);
            }
            return deviceDictionary;
        }

        /// <summary>
        /// Finds the first header whose name equals sectionName, ignoring case, then collects that
        /// section's raw lines until the next header or end of file. Lines starting with ';' are
        /// skipped. A missing section gives an empty list, and a later header with the same name is
        /// never read.
        /// </summary>
        private ArrayList ReadInfSection(string infPath, string sectionName)
        {
            TextReader reader = new StreamReader(infPath);
            var lines = new ArrayList();
            var line = string.Empty;
            var sectionEnded = false;
            while (!sectionEnded && (line = reader.ReadLine()) != null)
            {
                Match match = this._cVariableRegex.Match(line);
                if (!match.Success)
                {
                    continue;
                }
                if (match.Groups[1].ToString().Trim().ToUpper() != sectionName.ToUpper())
                {
                    continue;
                }
                while ((line = reader.ReadLine()) != null)
                {
                    if (line.StartsWith(";"))
                    {
                        continue;
                    }
                    if (this._cVariableRegex.Match(line).Success)
                    {
                        sectionEnded = true;
                        break;
                    }
                    lines.Add(line);
                }
            }
            reader.Close();
            return lines;
        }

        /// <summary>
        /// Turns a section into a table of uppercased keys and values. Quotes are removed, anything
        /// from the first ';' on is cut, and the first occurrence of a duplicate key wins. For
        /// example, Key = "A B" ; note gives KEY mapped to "A B " (the trim runs before the cut, so
        /// the trailing space stays).
        /// </summary>
        private Hashtable ReadInfValues(string infPath, string sectionName)
        {
            var values = new Hashtable();
            var lines = this.ReadInfSection(infPath, sectionName);
            foreach (string line in lines)
            {
                if (line.StartsWith(";"))
                {
                    continue;
                }
                Match match = this._cValueRegex.Match(line);
                if (!match.Success)
                {
                    continue;
                }
                var key = match.Groups[1].ToString().Trim().ToUpper();
                var value = match.Groups[2].ToString().Replace("\"", string.Empty).Trim();
                if (value.IndexOf(";") != -1)
                {
                    value = value.Substring(0, value.IndexOf(";"));
                }
                if (!values.ContainsKey(key))
                {
                    values.Add(key, value);
                }
            }
            return values;
        }

        /// <summary>
        /// Returns the uppercased DriverVer value of the INF, or empty when the file or entry is
        /// missing or any step throws. A lookup of a %name% that is not in Strings ends in the
        /// catch this way. A value that is one whole %name% is replaced by its Strings entry;
        /// otherwise only quotes are stripped and the date,version pair is left for GetDevice to
        /// split.
        /// </summary>
        private string GetInfDriverVersion(string infPath)
        {
            string result;
            try
            {
                if (!File.Exists(infPath))
                {
                    return string.Empty;
                }
                // Both sections are stored in fields rather than locals because GetDevice later
                // resolves the date and version tokens through _infStrings.
                this._infStrings = this.ReadInfValues(infPath, "Strings");
                this._infVersion = this.ReadInfValues(infPath, "Version");
                if (this._infVersion["DRIVERVER"] == null)
                {
                    return string.Empty;
                }
                var driverVersion = this._infVersion["DRIVERVER"].ToString().ToUpper();
                Match match = this._cVariableStringRegex.Match(driverVersion);
                if (match.Success)
                {
                    driverVersion = this._infStrings[match.Groups[1].ToString()].ToString().ToUpper();
                }
                else
                {
                    driverVersion = driverVersion.Replace("\"", string.Empty);
                }
                result = driverVersion;
            }
            catch
            {
                result = string.Empty;
            }
            return result;
        }

        /// <summary>
        /// The zero GUID is passed only to satisfy the by-ref parameter, since DIGCF_ALLCLASSES
        /// makes the API ignore it. The caller owns the returned set and must release it with
        /// SetupDiDestroyDeviceInfoList.
        /// </summary>
        private IntPtr GetClassDevs(bool hidden)
        {
            var classGuids = new Guid[1];
            if (hidden)
            {
                return DeviceScanner.SetupDiGetClassDevs(ref classGuids[0], 0U, IntPtr.Zero, DIGCF_ALLCLASSES);
            }
            return DeviceScanner.SetupDiGetClassDevs(ref classGuids[0], 0U, IntPtr.Zero, DIGCF_ALLCLASSES | DIGCF_PRESENT);
        }

        private IntPtr GetClassDevs(Guid classGuid)
        {
            return DeviceScanner.SetupDiGetClassDevs(ref classGuid, 0U, IntPtr.Zero, DIGCF_PRESENT);
        }

        /// <summary>
        /// Drops the four-character prefix and the trailing interface GUID, then turns '#' into
        /// '\'. For example, \\?\USB#VID_1234&amp;PID_5678#SN1#{guid} becomes
        /// USB\VID_1234&amp;PID_5678\SN1. The path must hold at least one '#' after its first four
        /// characters.
        /// </summary>
        public static string ToInstanceId(string devicePath)
        {
            var instanceId = devicePath.Substring(4);
            var lastSeparator = instanceId.LastIndexOf("#");
            instanceId = instanceId.Substring(0, lastSeparator);
            instanceId = instanceId.Replace("#", "\\").ToUpper();
            return instanceId;
        }

        /// <summary>
        /// Walks the present devices to find the one whose instance ID matches the path, and then
        /// chooses by its compatible IDs. A plain device is returned alone. A USB composite device,
        /// or a USB printer-class interface, sets a hardware ID fragment and restarts the walk from
        /// index zero so that related devices can be collected. Every return path destroys the
        /// device info set.
        /// </summary>
        public List<Device> GetPrinterDevicesByPath(string devicePath)
        {
            var deviceInfoSet = this.GetClassDevs(false);
            var instanceId = DeviceScanner.ToInstanceId(devicePath);
            uint index = 0U;
            var found = false;
            var isPrinterPort = false;
            var hardwareId = string.Empty;
            var devices = new List<Device>();
            while (true)
            {
                var deviceInfoData = new DeviceInfoData();
                deviceInfoData.Size = Marshal.SizeOf(deviceInfoData);
                if (!DeviceScanner.SetupDiEnumDeviceInfo(deviceInfoSet, index, deviceInfoData))
                {
                    break;
                }
                Device device;
                try
                {
                    device = this.GetDevice(deviceInfoSet, deviceInfoData, false, false);
                }
                catch (Exception ex)
                {
                    ExceptionUtility.HandleException(ex, "Other");
                    DeviceScanner.SetupDiDestroyDeviceInfoList(deviceInfoSet);
                    return devices;
                }
                if (device == null)
                {
                    index++;
                    continue;
                }
                // Once the target is found, every later device whose FindHardwareID gives a
                // non-empty result for the fragment is collected. In the printer-port case, the
                // first such device ends the search.
                if (found)
                {
                    if (!string.IsNullOrEmpty(device.FindHardwareID(hardwareId)))
                    {
                        devices.Add(device);
                        if (isPrinterPort)
                        {
                            DeviceScanner.SetupDiDestroyDeviceInfoList(deviceInfoSet);
                            return devices;
                        }
                    }
                    index++;
                    continue;
                }
                if (device.InstanceID != instanceId.ToUpper())
                {
                    index++;
                    continue;
                }
                found = true;
                if (this.HasCompatibleID(device, "USB\\COMPOSITE"))
                {
                    // The second segment of the instance ID is the fragment; for
                    // USB\VID_1234&PID_5678\SN1 it is VID_1234&PID_5678.
                    hardwareId = instanceId.Split(new[] { '\\' })[1];
                    devices.Add(device);
                    // Resetting the index rescans the whole set from the start, now with found
                    // set, so devices listed before the composite parent are also matched.
                    index = 0U;
                    continue;
                }
                if (!this.HasCompatibleID(device, "USB\\CLASS_07"))
                {
                    devices.Add(device);
                    DeviceScanner.SetupDiDestroyDeviceInfoList(deviceInfoSet);
                    return devices;
                }
                isPrinterPort = true;
                // Opens the device path for read and write access with no sharing, as an existing
                // file (disposition 3). A result of -1 is the invalid handle value.
                var handle = NativeMethods.CreateFile(devicePath, unchecked((int)0xC0000000), 0, IntPtr.Zero, 3, 0, 0);
                if (handle != -1)
                {
                    // The USB printer IOCTL fills the 1024-byte unmanaged buffer with the
                    // printer's IEEE 1284 device ID string, and bytesReturned limits how much of
                    // it is converted.
                    var ioctlGet1284Id = NativeConstants.IOCTL_USBPRINT_GET_1284_ID();
                    uint bufferSize = 1024U;
                    var buffer = Marshal.AllocHGlobal((int)bufferSize);
                    var bytesReturned = 0;
                    if (NativeMethods.DeviceIoControl(handle, ioctlGet1284Id, IntPtr.Zero, 0U, buffer, bufferSize, out bytesReturned, 0))
                    {
                        var deviceId = string.Empty;
                        try
                        {
                            deviceId = Marshal.PtrToStringAnsi(buffer, bytesReturned);
                            var fields = deviceId.Split(new[] { ';' });
                            var manufacturerName = string.Empty;
                            var modelName = string.Empty;
                            foreach (var field in fields)
                            {
                                // Takes the text after the first ':' in the manufacturer and model
                                // fields. For example, MFG:Abc;MDL:Model 1; gives Abc and Model 1,
                                // so the fragment becomes ABCMODEL_1.
                                if (field.ToUpper().Contains("MANUFACTURER") || field.ToUpper().Contains("MFG"))
                                {
                                    manufacturerName = field.Substring(field.IndexOf(":") + 1);
                                    manufacturerName = manufacturerName.Replace(";", "");
                                }
                                else if (field.ToUpper().Contains("MODEL") || field.ToUpper().Contains("MDL"))
                                {
                                    modelName = field.Substring(field.IndexOf(":") + 1);
                                    modelName = modelName.Replace(";", "");
                                }
                            }
                            var printerName = manufacturerName + modelName;
                            hardwareId = printerName.Replace(" ", "_").ToUpper();
                            // The fragment is cut to at most 20 characters before it is matched
                            // against other devices' hardware IDs.
                            if (hardwareId.Length >= 20)
                            {
                                hardwareId = hardwareId.Substring(0, 20);
                            }
                        }
                        catch (Exception ex)
                        {
                            ExceptionUtility.SetExceptionData(ex, "IEEE1284", deviceId);
                            ExceptionUtility.HandleException(ex, "Other");
                        }
                    }
                    // The buffer and the handle are released whether or not the IOCTL succeeded or
                    // parsing threw.
                    Marshal.FreeHGlobal(buffer);
                    NativeMethods.CloseHandle(handle);
                }
                // The printer interface device itself is kept even when the port could not be
                // opened, and the walk restarts from index zero.
                devices.Add(device);
                index = 0U;
            }
            DeviceScanner.SetupDiDestroyDeviceInfoList(deviceInfoSet);
            return devices;
        }

        /// <summary>
        /// One DeviceInfoData is reused for every index. The walk ends on ERROR_NO_MORE_ITEMS. An
        /// invalid handle, including one from a failed GetClassDevs, throws InvalidHandleException,
        /// and any other Win32 error throws with its code attached as Win32Error. The set is
        /// destroyed before the exception is rethrown, and the exception reaches the completion
        /// handlers as the error.
        /// </summary>
        private DeviceDictionary EnumerateDevicesSetupDi(BackgroundWorker worker, DoWorkEventArgs args, bool hidden)
        {
            var deviceDictionary = new DeviceDictionary();
            var deviceInfoSet = this.GetClassDevs(hidden);
            var result = true;
            uint index = 0U;
            var deviceInfoData = new DeviceInfoData();
            deviceInfoData.Size = Marshal.SizeOf(deviceInfoData);
            while (true)
            {
                try
                {
                    if (worker.CancellationPending)
                    {
                        args.Cancel = true;
                        DeviceScanner.SetupDiDestroyDeviceInfoList(deviceInfoSet);
                        return null;
                    }
                    result = DeviceScanner.SetupDiEnumDeviceInfo(deviceInfoSet, index, deviceInfoData);
                    if (result)
                    {
                        // The index is advanced before GetDevice runs, so a device whose read
                        // throws SecurityException (which is swallowed below) is skipped instead
                        // of retried forever.
                        index += 1U;
                        var device = this.GetDevice(deviceInfoSet, deviceInfoData, false, hidden);
                        if (device != null)
                        {
                            this.OnDeviceFound(deviceDictionary, device.Class, device, args, hidden);
                        }
                        continue;
                    }
                    var error = Marshal.GetLastWin32Error();
                    if (error == ERROR_INVALID_HANDLE)
                    {
                        throw new InvalidHandleException(ExceptionTypes.InvalidHandle, "Invalid handle");
                    }
                    if (error != ERROR_NO_MORE_ITEMS)
                    {
                        var scanException = new Exception(Resources.ScanError);
                        ExceptionUtility.SetExceptionData(scanException, "Win32Error", error.ToString());
                        throw scanException;
                    }
                    DeviceScanner.SetupDiDestroyDeviceInfoList(deviceInfoSet);
                    break;
                }
                catch (SecurityException)
                {
                }
                catch (Exception)
                {
                    DeviceScanner.SetupDiDestroyDeviceInfoList(deviceInfoSet);
                    throw;
                }
            }
            // Printer drivers are added only in the present pass, so the hidden pass returns just
            // the SetupAPI devices.
            if (hidden)
            {
                return deviceDictionary;
            }

            // lineCount records how far each printer Device was built and is attached to any
            // exception as Linecount. The exception is logged and swallowed, so the devices
            // gathered so far are still returned.
            var lineCount = 0;
            try
            {
                var printers = PrinterScanner.GetPrinterDrivers();
                if (printers != null && printers.Count > 0)
                {
                    foreach (var printer in printers)
                    {
                        if (!printer.GetIsSelected())
                        {
                            continue;
                        }
                        // The "B" format gives a braced GUID in lowercase, unlike the uppercased
                        // GUIDs GetDevice stores. The registry lookup ignores case either way.
                        var printerClassGuid = NativeConstants.GUID_PRINTER_CLASS.ToString("B");
                        string className;
                        string deviceKey;
                        // The return value is ignored, so DeviceKey stays empty when the printer
                        // class key cannot be read.
                        this.GetClassDetails(printerClassGuid, out className, out deviceKey);
                        var device = new Device();
                        lineCount = 1;
                        device.Class = "Printer";
                        lineCount = 2;
                        device.ClassGUID = printerClassGuid;
                        lineCount = 4;
                        device.Description = printer.GetName();
                        lineCount = 6;
                        device.DeviceKey = deviceKey;
                        lineCount = 7;
                        device.DriverDate = printer.GetDriverDate().ToShortDateString();
                        lineCount = 8;
                        device.DriverDescription = printer.GetDescription();
                        lineCount = 9;
                        device.DriverProvider = printer.GetProvider();
                        lineCount = 10;
                        device.DriverVersion = printer.GetDriverVersion();
                        lineCount = 11;
                        device.AddHardwareID(printer.GetHardwareId().ToUpper());
                        lineCount = 13;
                        device.Manufacturer = printer.GetManufacturer();
                        lineCount = 14;
                        this.OnDeviceFound(deviceDictionary, device.Class, device, args, hidden);
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.SetExceptionData(ex, "Linecount", lineCount.ToString());
                ExceptionUtility.HandleException(ex, "Other");
            }
            return deviceDictionary;
        }

        /// <summary>
        /// Opens the class GUID subkey and returns its default value as the description and its
        /// full registry path as the key name. The result is true only when the description is
        /// non-empty. A failed open leaves both outputs empty.
        /// </summary>
        private bool GetClassDetails(string classGuid, out string classDescription, out string classKeyName)
        {
            classDescription = "";
            classKeyName = "";
            RegistryKey registryKey;
            try
            {
                registryKey = this.ClassesKey.OpenSubKey(classGuid);
            }
            catch (Exception)
            {
                return false;
            }
            if (registryKey == null)
            {
                return false;
            }
            classDescription = Convert.ToString(registryKey.GetValue(string.Empty));
            classKeyName = registryKey.Name;
            registryKey.Close();
            return !string.IsNullOrEmpty(classDescription);
        }

        /// <summary>
        /// Returns null for any device to be left out: no hardware IDs, a first hardware ID outside
        /// _cDeviceVendorPattern, the USBHUB service, a first compatible ID containing CLASS_09, a
        /// class rejected by otherClassOnly or by the system-device setting, or a driver key that
        /// is empty or cannot be opened. Devices with no installed driver are therefore dropped.
        /// </summary>
        private Device GetDevice(IntPtr deviceInfoSet, DeviceInfoData deviceInfoData, bool otherClassOnly, bool hidden)
        {
            var hardwareIds = this.GetStringDevicePropertyMultiString(deviceInfoSet, deviceInfoData, SPDRP_HARDWAREID, PropertyBufferSize);
            if (hardwareIds == null)
            {
                return null;
            }
            var firstHardwareId = hardwareIds[0];
            if (!this._cDeviceVendorPattern.Match(firstHardwareId).Success)
            {
                return null;
            }

            // The description falls back from the friendly name to the device description, and
            // then to the localized UnknownDevice text.
            var description = this.GetDeviceProperty(deviceInfoSet, deviceInfoData, SPDRP_FRIENDLYNAME, PropertyBufferSize);
            if (description == string.Empty)
            {
                description = this.GetDeviceProperty(deviceInfoSet, deviceInfoData, SPDRP_DEVICEDESC, PropertyBufferSize);
                if (description == string.Empty)
                {
                    description = Resources.UnknownDevice;
                }
            }

            var className = this.GetDeviceProperty(deviceInfoSet, deviceInfoData, SPDRP_CLASS, PropertyBufferSize);
            var manufacturer = this.GetDeviceProperty(deviceInfoSet, deviceInfoData, SPDRP_MFG, PropertyBufferSize);
            var driverKey = this.GetDeviceProperty(deviceInfoSet, deviceInfoData, SPDRP_DRIVER, PropertyBufferSize);
            var classGuid = this.GetDeviceProperty(deviceInfoSet, deviceInfoData, SPDRP_CLASSGUID, PropertyBufferSize);
            var service = this.GetDeviceProperty(deviceInfoSet, deviceInfoData, SPDRP_SERVICE, PropertyBufferSize);
            var compatibleIds = this.GetStringDevicePropertyMultiString(deviceInfoSet, deviceInfoData, SPDRP_COMPATIBLEIDS, PropertyBufferSize);
            // The class GUID is uppercased so the comparison with otherClassGuid, which is built
            // uppercase and braced, is exact.
            if (!string.IsNullOrEmpty(classGuid))
            {
                classGuid = classGuid.ToUpper();
            }
            if (service != string.Empty && service.ToUpper() == "USBHUB")
            {
                return null;
            }
            if (compatibleIds != null && compatibleIds[0].ToUpper().IndexOf("CLASS_09") != -1)
            {
                return null;
            }

            var otherClassGuid = string.Format("{{{0}}}", NativeConstants.GUID_OTHER_CLASS.ToString().ToUpper());
            // A device with no class GUID is treated as belonging to the Other class and is never
            // rejected by the class filters below.
            if (string.IsNullOrEmpty(classGuid))
            {
                classGuid = otherClassGuid;
            }
            else
            {
                if (otherClassOnly && otherClassGuid != classGuid)
                {
                    return null;
                }
                if (!this._includeSystemDevices && string.Compare(classGuid, SystemClassGuid, true) == 0)
                {
                    return null;
                }
            }

            var classDescription = string.Empty;
            var classKeyName = string.Empty;
            var classLookupFailed = false;
            try
            {
                StringBuilder buffer = null;
                uint size;
                // The first call, with no buffer and size zero, only reports the needed size; the
                // second call fills a buffer of that size.
                DeviceScanner.SetupDiGetClassDescription(new Guid(classGuid), buffer, 0U, out size);
                buffer = new StringBuilder((int)size);
                if (!DeviceScanner.SetupDiGetClassDescription(new Guid(classGuid), buffer, size, out size))
                {
                    classLookupFailed = true;
                }
                else
                {
                    classDescription = buffer.ToString();
                    // If the class subkey is missing, OpenSubKey returns null and reading Name
                    // throws. The catch then marks the lookup as failed.
                    using (RegistryKey classKey = this.ClassesKey.OpenSubKey(classGuid))
                    {
                        classKeyName = classKey.Name;
                    }
                }
            }
            catch
            {
                classLookupFailed = true;
            }
            // Falls back to the class key's default value. If that also fails, the SPDRP_CLASS
            // name becomes the description, and classKeyName, which becomes DeviceKey, stays
            // empty.
            if (classLookupFailed || (string.IsNullOrEmpty(classDescription) && string.IsNullOrEmpty(classKeyName)))
            {
                if (!this.GetClassDetails(classGuid, out classDescription, out classKeyName))
                {
                    classDescription = className;
                }
            }

            // The instance ID is read into a 200-character buffer and the call's result is not
            // checked.
            var instanceId = new StringBuilder(InstanceIdCapacity);
            int requiredSize = 0;
            DeviceScanner.SetupDiGetDeviceInstanceId(deviceInfoSet, deviceInfoData, instanceId, instanceId.Capacity, out requiredSize);
            var device = new Device();
            device.InstanceID = instanceId.ToString().ToUpper();
            device.HardwareIDs = new List<string>(StringUtility.UpperCaseStringArray(hardwareIds)).ToArray();
            if (compatibleIds != null)
            {
                device.CompatibleIDs = new List<string>(StringUtility.UpperCaseStringArray(compatibleIds)).ToArray();
            }
            device.DeviceKey = classKeyName;
            device.Class = className;
            device.ClassGUID = classGuid;
            if (this._cSkipPattern.Match(firstHardwareId).Success)
            {
                device.IsSystem = true;
            }
            device.Description = description;
            device.Manufacturer = manufacturer;

            RegistryKey registryKey;
            try
            {
                // SPDRP_DRIVER holds a path relative to the Class key, so it is opened under
                // ClassesKey. An empty value skips the open and ends with null below.
                registryKey = driverKey == string.Empty ? null : this.ClassesKey.OpenSubKey(driverKey);
            }
            catch (Exception)
            {
                return null;
            }
            if (registryKey == null)
            {
                return null;
            }

            // When the driver key has neither DriverDate nor DriverVersion, the INF named by
            // InfPath in %SystemRoot%\inf is read. Its DriverVer value must have exactly one
            // comma: for "d,v" the date is d and the version is v, each replaced through
            // _infStrings when it is a whole %name% token.
            if (registryKey.GetValue("DriverDate") == null && registryKey.GetValue("DriverVersion") == null)
            {
                var infDirectory = Path.Combine(Environment.GetEnvironmentVariable("SystemRoot") ?? string.Empty, "inf");
                var infPath = Convert.ToString(registryKey.GetValue("InfPath"));
                var infDriverVersion = string.Empty;
                if (infPath != string.Empty)
                {
                    infDriverVersion = this.GetInfDriverVersion(Path.Combine(infDirectory, infPath));
                }
                var parts = infDriverVersion.Split(new[] { ',' });
                if (parts.Length == 2)
                {
                    var driverDate = parts[0].Trim();
                    var driverVersion = parts[1].Trim();
                    Match match = this._cVariableStringRegex.Match(driverDate);
                    if (match.Success)
                    {
                        driverDate = this._infStrings[match.Groups[1].ToString()].ToString().ToUpper();
                    }
                    match = this._cVariableStringRegex.Match(driverVersion);
                    if (match.Success)
                    {
                        driverVersion = this._infStrings[match.Groups[1].ToString()].ToString().ToUpper();
                    }
                    device.DriverDate = driverDate;
                    device.DriverVersion = driverVersion;
                }
                else
                {
                    // Without a usable DriverVer, the same driver key is reopened and DriverDate
                    // is still null, so the registry branch below fills the date and version.
                    driverKey = this.GetDeviceProperty(deviceInfoSet, deviceInfoData, SPDRP_DRIVER, PropertyBufferSize);
                    registryKey.Close();
                    try
                    {
                        registryKey = this.ClassesKey.OpenSubKey(driverKey);
                    }
                    catch (Exception)
                    {
                        return null;
                    }
                    if (registryKey == null)
                    {
                        return null;
                    }
                }
            }

            // DriverDate is still null only when the INF did not supply it. An empty registry date
            // is stored as null, while a missing DriverVersion converts to an empty string.
            if (device.DriverDate == null)
            {
                var registryDriverDate = Convert.ToString(registryKey.GetValue("DriverDate"));
                if (registryDriverDate == string.Empty)
                {
                    registryDriverDate = null;
                }
                device.DriverDate = registryDriverDate;
                device.DriverVersion = Convert.ToString(registryKey.GetValue("DriverVersion"));
            }
            device.DriverProvider = Convert.ToString(registryKey.GetValue("ProviderName"));
            device.DriverDescription = Convert.ToString(registryKey.GetValue("DriverDesc"));
            registryKey.Close();
            return device;
        }

        /// <summary>
        /// Returns empty when the property is absent or larger than bufferSize. On success, the
        /// API's reported byte count is passed so the conversion stops at the property's data.
        /// </summary>
        private string GetDeviceProperty(IntPtr deviceInfoSet, DeviceInfoData deviceInfoData, int property, int bufferSize)
        {
            var requiredSize = 0;
            var buffer = new byte[bufferSize];
            checked
            {
                if (DeviceScanner.SetupDiGetDeviceRegistryProperty(deviceInfoSet, deviceInfoData, property, 0, buffer, bufferSize, out requiredSize))
                {
                    return StringUtility.ByteArrayToString(buffer, requiredSize);
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns null instead of empty on failure, and GetDevice depends on that null to tell a
        /// missing hardware or compatible ID list.
        /// </summary>
        private string[] GetStringDevicePropertyMultiString(IntPtr deviceInfoSet, DeviceInfoData deviceInfoData, int property, int bufferSize)
        {
            var requiredSize = 0;
            var buffer = new byte[bufferSize];
            checked
            {
                if (DeviceScanner.SetupDiGetDeviceRegistryProperty(deviceInfoSet, deviceInfoData, property, 0, buffer, bufferSize, out requiredSize))
                {
                    return StringUtility.ByteArrayToStringArray(buffer, requiredSize);
                }
                return null;
            }
        }

        /// <summary>
        /// The progress delegate is called only when Add returns true and the pass is not hidden.
        /// Unplugged devices are reported later by EnumerateDevices.
        /// </summary>
        private void OnDeviceFound(DeviceDictionary devices, string className, Device device, DoWorkEventArgs args, bool hidden)
        {
            if (!devices.Add(className, device))
            {
                return;
            }
            if (hidden)
            {
                return;
            }
            this.SendDeviceUpdate(device, (Delegate)args.Argument);
        }

        /// <summary>
        /// An exact, case-sensitive match. GetDevice stores compatible IDs uppercased, so callers
        /// must pass uppercase IDs such as USB\COMPOSITE.
        /// </summary>
        private bool HasCompatibleID(Device device, string compatibleId)
        {
            if (device == null)
            {
                return false;
            }
            if (device.CompatibleIDs == null)
            {
                return false;
            }
            if (device.CompatibleIDs.Length == 0)
            {
                return false;
            }
            return new List<string>(device.CompatibleIDs).Contains(compatibleId);
        }

        /// <summary>
        /// A second call returns at once because _Disposed is already set.
        /// </summary>
        public void Dispose()
        {
            if (this._Disposed)
            {
                return;
            }
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Cancel only requests a stop and does not wait for the worker. Close errors are
        /// swallowed, and the fields are cleared even when disposing is false.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.BackgroundWorker != null)
                {
                    try
                    {
                        this.Cancel();
                    }
                    catch
                    {
                    }
                }
                if (this.ClassesKey != null)
                {
                    try
                    {
                        this.ClassesKey.Close();
                    }
                    catch
                    {
                    }
                }
                if (this._controlKey != null)
                {
                    try
                    {
                        this._controlKey.Close();
                    }
                    catch
                    {
                    }
                }
            }
            this.BackgroundWorker = null;
            this.ClassesKey = null;
            this._controlKey = null;
            this._Disposed = true;
        }

        /// <summary>
        /// Managed form of SetupAPI's SP_DEVINFO_DATA with sequential layout. Being a class, it is
        /// passed to native code by reference, and Size must be set with Marshal.SizeOf before
        /// enumeration so the layout matches the process bitness.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class DeviceInfoData
        {
            public int Size;

            public Guid ClassGuid;

            public int DevInst;

            public IntPtr Reserved;
        }
    }
}
