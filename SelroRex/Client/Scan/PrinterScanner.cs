/*
 * Lists the printer drivers installed on the local machine and marks the ones that installed
 * printers use. GetPrinterDrivers reads level-6 driver records from winspool into one unmanaged
 * buffer and skips drivers with no date or hardware ID. It fills PrinterDriver objects from those
 * records, then overrides the date and version from each driver's registry key. Finally it calls
 * GetPrinters, which reads level-2 printer records and drops local printers on certain port kinds.
 * It matches driver names against those printers. Both enumerations first probe for the buffer
 * size, then make a second call, and free the buffer in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using SyteVia.Common;
using Microsoft.Win32;

namespace SelroRex.Client.Scan
{
    /// <summary>
    /// Static helper with no state; each call enumerates again from scratch.
    /// </summary>
    internal static class PrinterScanner
    {
        /// <summary>
        /// Root under HKEY_LOCAL_MACHINE; GetPrinterDrivers appends environment, "Drivers",
        /// "Version-N" and the driver name to reach one driver's key.
        /// </summary>
        private const string EnvironmentsKeyPath = @"SYSTEM\CurrentControlSet\Control\Print\Environments";

        /// <summary>
        /// Win32 error the size-probing calls must report for the code to go on to allocate a
        /// buffer; any other error ends the enumeration with null.
        /// </summary>
        private const int ErrorInsufficientBuffer = 122;

        #region Enums
        /// <summary>
        /// Values are passed straight to EnumPrinters as native flags. Connections and Favorites
        /// share the value 4, so either name sets the same bit; GetPrinters is called here with
        /// Local | Connections, which is 6.
        /// </summary>
        [Flags]
        public enum PrinterEnumFlags { Default = 1, Local = 2, Connections = 4, Favorites = 4, Name = 8, Remote = 0x10, Shared = 0x20, Network = 0x40 }

        /// <summary>
        /// Bits of the Attributes field of a level-2 printer record; GetPrinters tests only
        /// Network.
        /// </summary>
        [Flags]
        public enum PrinterAttributes { Queued = 1, Direct = 2, Default = 0x4, Shared = 0x8, Network = 0x10, Hidden = 0x20, Local = 0x40, EnableDevq = 0x80, KeepPrintedJobs = 0x100, DoCompleteFirst = 0x200, WorkOffline = 0x400, EnableBidi = 0x800, RawOnly = 0x1000, Published = 0x2000 }
        #endregion

        #region Structs
        /// <summary>
        /// Sequential layout must match the level-2 printer record exactly, because Marshal.SizeOf
        /// of this struct is the stride used to step through the enumeration buffer. Adding,
        /// removing or reordering a field misaligns every record after the first. The Auto charset
        /// matches the Auto import of EnumPrinters.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct NativePrinterInfo
        {
            [MarshalAs(UnmanagedType.LPTStr)] public string ServerName;
            [MarshalAs(UnmanagedType.LPTStr)] public string PrinterName;
            [MarshalAs(UnmanagedType.LPTStr)] public string ShareName;
            [MarshalAs(UnmanagedType.LPTStr)] public string PortName;
            [MarshalAs(UnmanagedType.LPTStr)] public string DriverName;

            [MarshalAs(UnmanagedType.LPTStr)] public string Comment;
            [MarshalAs(UnmanagedType.LPTStr)] public string Location;
            /// <summary>
            /// Pointer fields are copied as raw addresses; what they point at is not marshaled into
            /// managed memory, unlike the string fields, which PtrToStructure copies into managed
            /// strings.
            /// </summary>
            public IntPtr DevMode;
            [MarshalAs(UnmanagedType.LPTStr)] public string SeparatorFile;
            [MarshalAs(UnmanagedType.LPTStr)] public string PrintProcessor;

            [MarshalAs(UnmanagedType.LPTStr)] public string DataType;
            [MarshalAs(UnmanagedType.LPTStr)] public string Parameters;
            public IntPtr SecurityDescriptor;
            /// <summary>
            /// Cast to PrinterAttributes in GetPrinters to decide whether a printer bypasses the
            /// port filter.
            /// </summary>
            public uint Attributes;
            public uint Priority;

            public uint DefaultPriority;
            public uint StartTime;
            public uint UntilTime;
            public uint Status;
            public uint JobCount;
            public uint AveragePpm;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        struct NativePortInfo
        {
            public uint PortType;
            [MarshalAs(UnmanagedType.LPTStr)] public string PortName;
            [MarshalAs(UnmanagedType.LPTStr)] public string MonitorName;
            [MarshalAs(UnmanagedType.LPTStr)] public string Description;
            [MarshalAs(UnmanagedType.LPTStr)] public string Reserved;
            [MarshalAs(UnmanagedType.LPTStr)] public string Status;
        }

        /// <summary>
        /// Sequential layout whose field order follows the native names given in the trailing
        /// comments; strings are explicitly wide-character pointers.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        sealed class DriverInfoLayout
        {
            public uint Version; //cVersion.
            [MarshalAs(UnmanagedType.LPWStr)] public string Name; //pName.
            [MarshalAs(UnmanagedType.LPWStr)] public string Environment; //pEnvironment.
            [MarshalAs(UnmanagedType.LPWStr)] public string DriverPath; //pDriverPath.

            [MarshalAs(UnmanagedType.LPWStr)] public string DataFile; //pDataFile.
            [MarshalAs(UnmanagedType.LPWStr)] public string ConfigFile; //pConfigFile.
            [MarshalAs(UnmanagedType.LPWStr)] public string HelpFile; //pHelpFile.
            [MarshalAs(UnmanagedType.LPWStr)] public string DependentFiles; //pDependentFiles.
            [MarshalAs(UnmanagedType.LPWStr)] public string MonitorName; //pMonitorName.

            [MarshalAs(UnmanagedType.LPWStr)] public string DefaultDataType; //pDefaultDataType.
            [MarshalAs(UnmanagedType.LPWStr)] public string PreviousNames; //pszzPreviousNames.
            public System.Runtime.InteropServices.FILETIME DriverDate; //ftDriverDate.
            public UInt64 DriverVersion; //dwlDriverVersion.

            [MarshalAs(UnmanagedType.LPWStr)] public string Manufacturer; //pszMfgName.
            [MarshalAs(UnmanagedType.LPWStr)] public string OemUrl; //pszOEMUrl.
            [MarshalAs(UnmanagedType.LPWStr)] public string HardwareId; //pszHardwareID.
            [MarshalAs(UnmanagedType.LPWStr)] public string Provider; //pszProvider.
            [MarshalAs(UnmanagedType.LPWStr)] public string PrintProcessor; //pszPrintProcessor.
            [MarshalAs(UnmanagedType.LPWStr)] public string VendorSetup; //pszVendorSetup.
            [MarshalAs(UnmanagedType.LPWStr)] public string ColorProfiles; //pszzColorProfiles.
            [MarshalAs(UnmanagedType.LPWStr)] public string InfPath; //pszInfPath.
            public uint PrinterDriverAttributes; //dwPrinterDriverAttributes.

            [MarshalAs(UnmanagedType.LPWStr)] public string CoreDriverDependencies; //pszzCoreDriverDependencies.
            public System.Runtime.InteropServices.FILETIME MinInboxDriverVerDate; //ftMinInboxDriverVerDate.
            public UInt64 MinInboxDriverVerVersion; //dwlMinInboxDriverVerVersion.
        }

        /// <summary>
        /// Level-6 driver record layout used to walk the EnumPrinterDrivers buffer. Marshal.SizeOf
        /// of this struct is the stride, so the fields must stay in this order and number. With
        /// CharSet.Unicode, the plain string fields marshal as wide-character pointers, matching
        /// the Unicode entry point that the Auto import resolves to.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct NativeDriverInfo
        {
            /// <summary>
            /// Becomes the N in the "Version-N" registry segment when the driver's key is built.
            /// </summary>
            public int Version; //cVersion.
            public string Name; //pName.
            public string Environment; //pEnvironment.
            public string DriverPath; //pDriverPath.
            public string DataFile; //pDataFile.

            public string ConfigFile; //pConfigFile.
            public string HelpFile; //pHelpFile.
            public string DependentFiles; //pDependentFiles.
            public string MonitorName; //pMonitorName.
            public string DefaultDataType; //pDefaultDataType.

            public string PreviousNames; //pszzPreviousNames.
            /// <summary>
            /// Two signed 32-bit halves; GetPrinterDrivers recombines them into one 64-bit tick
            /// count.
            /// </summary>
            public System.Runtime.InteropServices.FILETIME DriverDate; //ftDriverDate.
            public UInt64 DriverVersion; // dwlDriverVersion.

            public string Manufacturer; //pszMfgName.
            public string OemUrl; //pszOEMUrl.
            public string HardwareId; //pszHardwareID.
            public string Provider; //pszProvider.
        }        
        #endregion

        #region Methods

        /// <summary>
        /// Null server and environment ask for the drivers of the local machine's own environment.
        /// </summary>
        [DllImport("winspool.drv", SetLastError = true, CharSet = CharSet.Auto, EntryPoint = "EnumPrinterDrivers")]
        static extern bool  EnumPrinterDrivers(string serverName, string environment, uint level, IntPtr driverInfo, uint bufferSize, ref uint bytesNeeded, ref uint returned);

        [DllImport("winspool.drv", SetLastError = true, CharSet = CharSet.Auto, EntryPoint = "EnumPrinters")]
        public static extern bool EnumPrinters(PrinterEnumFlags flags, string name, uint level, IntPtr printerInfo, uint bufferSize, ref uint bytesNeeded, ref uint returned);

        [DllImport("winspool.Drv", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, EntryPoint = "OpenPrinterA", SetLastError = true, ExactSpelling = true)]
        static extern bool OpenPrinter([MarshalAs(UnmanagedType.LPStr)] string  printerName, out IntPtr  printerHandle, int  defaults);

        [DllImport("winspool.drv", SetLastError = true, CharSet = CharSet.Auto, EntryPoint = "GetPrinterDriver")]
        static extern int GetPrinterDriver(IntPtr printerHandle, string environment, uint level, IntPtr driverInfo, uint bufferSize, out uint bytesNeeded);

        [DllImport("winspool.drv", SetLastError = true, EntryPoint = "ClosePrinter")]
        static extern int ClosePrinter(IntPtr printerHandle);

        /// <summary>
        /// Returns null when the size probe does not report an insufficient buffer, an empty list
        /// when the second call fails, and otherwise one entry per driver that has both a date and
        /// a hardware ID.
        /// </summary>
        public static List<PrinterDriver> GetPrinterDrivers()
        {
            uint bytesNeeded = 0;
            uint driverCount = 0;
            // Probe with a zero-sized buffer so the call reports the size it needs in bytesNeeded;
            // success here means there is nothing to read, and null is returned.
            if (EnumPrinterDrivers(null, null, 6u, IntPtr.Zero, 0u, ref bytesNeeded, ref driverCount))
                return null;

            if (Marshal.GetLastWin32Error() != ErrorInsufficientBuffer)
                return null;

            List<PrinterDriver> result;

            #region Get drivers
            // The list is created before the second call, so a failing second call still yields an
            // empty list rather than null.
            result = new List<PrinterDriver>();

            var buffer = Marshal.AllocHGlobal((int)bytesNeeded);

            try
            {
                // bytesNeeded is passed again as the buffer size and may be updated; driverCount
                // receives the number of records at the start of the buffer.
                if (EnumPrinterDrivers(null, null, 6u, buffer, bytesNeeded, ref bytesNeeded, ref driverCount))
                {
                    var nativeDrivers = new NativeDriverInfo[driverCount];
                    // Records sit back to back from the buffer start; the strings they point to
                    // lie elsewhere in the same buffer, which is why the buffer is freed only
                    // after the loop.
                    var current = buffer.ToInt64();
                    var type = typeof(NativeDriverInfo);
                    int size = Marshal.SizeOf(type);

                    for (int index = 0; index < driverCount; index++)
                    {
                        // PtrToStructure copies every string into a managed string, so the
                        // PrinterDriver values stay valid after the buffer is freed.
                        nativeDrivers[index] = (NativeDriverInfo)Marshal.PtrToStructure(new IntPtr(current), type);
                        // The pointer advances before either skip check, so a continue never
                        // leaves the next read misaligned.
                        current += size;

                        // A zero high word means fewer than 2^32 ticks of 100 ns, about seven
                        // minutes past the FILETIME epoch, so the driver has no meaningful date
                        // and is left out.
                        if (nativeDrivers[index].DriverDate.dwHighDateTime == 0)
                            continue;

                        // Drivers with a missing or empty hardware ID are left out of the result
                        // entirely.
                        if (string.IsNullOrEmpty(nativeDrivers[index].HardwareId))
                            continue;

                        // The cast to uint before widening stops sign extension. A low word of
                        // unchecked((int)0x80000000), for example, adds 2147483648 rather than
                        // subtracting it.
                        long fileTime = (uint)nativeDrivers[index].DriverDate.dwHighDateTime;
                        fileTime = fileTime << 32;

                        // Produces a UTC DateTime; it may still be replaced below by the
                        // registry's DriverDate string.
                        DateTime driverDate = DateTime.FromFileTimeUtc(fileTime + (uint)nativeDrivers[index].DriverDate.dwLowDateTime);
                        var driver = new PrinterDriver();

                        driver.SetName(nativeDrivers[index].Name);
                        driver.SetVersion(nativeDrivers[index].Version);
                        driver.SetEnvironment(nativeDrivers[index].Environment);
                        driver.SetDriverPath(nativeDrivers[index].DriverPath);
                        driver.SetDataFile(nativeDrivers[index].DataFile);
                        driver.SetConfigFile(nativeDrivers[index].ConfigFile);
                        driver.SetHelpFile(nativeDrivers[index].HelpFile);
                        driver.SetDependentFiles(nativeDrivers[index].DependentFiles);
                        driver.SetMonitorName(nativeDrivers[index].MonitorName);
                        driver.SetDefaultDataType(nativeDrivers[index].DefaultDataType);

                        driver.SetPreviousNames(nativeDrivers[index].PreviousNames);
                        driver.SetDriverDate(driverDate);
                        driver.SetManufacturer(nativeDrivers[index].Manufacturer);
                        driver.SetOemUrl(nativeDrivers[index].OemUrl);
                        driver.SetHardwareId(nativeDrivers[index].HardwareId);
                        driver.SetProvider(nativeDrivers[index].Provider);

                        // With environment "Windows x64", version 3 and name "Sample", this yields
                        // EnvironmentsKeyPath + "\Windows x64\Drivers\Version-3\Sample".
                        var driverKeyPath = string.Format("{0}\\{1}\\Drivers\\Version-{2}\\{3}", EnvironmentsKeyPath, driver.GetEnvironment(), driver.GetVersion(), driver.GetName());

                        // OpenSubKey opens read-only and gives null when the key is absent; using
                        // disposes the key after both values are read.
                        using (RegistryKey driverKey = Registry.LocalMachine.OpenSubKey(driverKeyPath))
                        {

                            if (driverKey != null)
                            {
                                // A non-empty registry DriverDate string is handed to
                                // SafeValue.DateTime, with the FILETIME-derived date as its other
                                // argument.
                                string date = SafeValue.String(driverKey.GetValue(@"DriverDate"));

                                if (!string.IsNullOrEmpty(date))
                                {
                                    driver.SetDriverDate(SafeValue.DateTime(date, driver.GetDriverDate()));
                                }

                                // Driver version comes only from the registry; when the key is
                                // missing, the field keeps its default null.
                                driver.SetDriverVersion(SafeValue.String(driverKey.GetValue(@"DriverVersion")));
                            }
                        }
                        result.Add(driver);
                    }
                }
            }
            finally { Marshal.FreeHGlobal(buffer); }
            #endregion

            #region Match printers
            // Without drivers there is nothing to match, so printer enumeration is skipped.
            if (result.Count <= 0)
                return result;

            // GetPrinters drops local printers on COM, LPT, USB and similar ports, so a driver
            // used only by such printers stays unselected.
            var printers = GetPrinters(PrinterEnumFlags.Local | PrinterEnumFlags.Connections);
            // A failed or empty printer enumeration still returns the drivers, all unselected.
            if ((printers == null) || (printers.Count == 0))
                return result;

            foreach (var driver in result)
            {
                foreach (var printer in printers)
                {
                    // Case-insensitive substring test: the driver name must contain the printer's
                    // driver name. Printer driver "LASER 400" matches driver "Laser 400 PCL", but
                    // not the other way round. An empty printer driver name matches any driver.
                    // The break makes the first matching printer win.
                    if (SafeValue.String(driver.GetName().ToUpper()).Contains(SafeValue.String(printer.DriverName.ToUpper())))
                    {
                        driver.SetDescription(printer.DriverName);
                        driver.SetIsSelected(true);
                        break;
                    }
                }
            }
            #endregion

            return result;
        }

        /// <summary>
        /// Returns null when the size probe does not report an insufficient buffer, and an empty
        /// list when the second call fails. Otherwise it returns network printers plus local
        /// printers whose port passes the filters below.
        /// </summary>
        public static List<NativePrinterInfo> GetPrinters(PrinterEnumFlags flags)
        {
            uint bytesNeeded = 0;
            uint printerCount = 0;
            // Level 2 asks for full printer records matching the NativePrinterInfo layout.
            if (EnumPrinters(flags, null, 2u, IntPtr.Zero, 0u, ref bytesNeeded, ref printerCount))
                return null;

            if (Marshal.GetLastWin32Error() != ErrorInsufficientBuffer)
                return null;

            var result = new List<NativePrinterInfo>();
            var buffer = Marshal.AllocHGlobal((int)bytesNeeded);

            try
            {
                // The return exits through finally, so the buffer is still freed.
                if (!EnumPrinters(flags, null, 2u, buffer, bytesNeeded, ref bytesNeeded, ref printerCount))
                    return result;

                var printers = new NativePrinterInfo[printerCount];
                var current = buffer.ToInt64();
                var type = typeof(NativePrinterInfo);
                int size = Marshal.SizeOf(type);

                for (int index = 0; index < printerCount; index++)
                {
                    printers[index] = (NativePrinterInfo)Marshal.PtrToStructure(new IntPtr(current), type);
                    PrinterAttributes attributes = (PrinterAttributes)printers[index].Attributes;
                    // The pointer advances before any filter, so each continue leaves the next
                    // read aligned.
                    current = current + size;
                    string port = printers[index].PortName.ToUpper();

                    // Printers flagged as network printers are kept whatever their port name is.
                    if ((attributes & PrinterAttributes.Network) == PrinterAttributes.Network)
                    {
                        result.Add(printers[index]);
                        continue;
                    }

                    // Matches "COM" followed by a digit anywhere in the name, for example "COM1:";
                    // a bare "COM" without a digit passes this test.
                    if (Regex.Match(port, "com\\d", RegexOptions.IgnoreCase).Success)
                        continue;

                    // This and the following checks are substring tests on the upper-cased port.
                    // Any name containing these letters anywhere is dropped, so a port such as
                    // "MYFILESERVER" is rejected by the FILE test as well as "FILE:" itself.
                    if (port.Contains(@"XPS"))
                        continue;

                    if (port.Contains(@"NUL"))
                        continue;

                    if (port.Contains(@"FILE"))
                        continue;

                    if (port.Contains(@"PORTPROMPT"))
                        continue;

                    if (port.Contains(@"LPT"))
                        continue;

                    if (port.Contains(@"USB"))
                        continue;

                    if (port.Contains(@"SHR"))
                        continue;

                    // Only local printers whose port passed every filter reach this point.
                    result.Add(printers[index]);
                }
            }
            finally { Marshal.FreeHGlobal(buffer); }

            return result;
        }
        #endregion
        
        #region Printer Driver Class

        /// <summary>
        /// Plain holder for one driver's fields, filled by GetPrinterDrivers through its setters;
        /// it does no validation.
        /// </summary>
        internal class PrinterDriver
        {
            #region Private Properties

            private string name;
            private int version;
            private string environment;
            private string driverPath;
            private string dataFile;
            private string configFile;
            private string helpFile;
            private string dependentFiles;
            private string monitorName;
            private string defaultDataType;
            private string previousNames;
            /// <summary>
            /// Set only when a printer matches; it then holds that printer's driver name, otherwise
            /// it stays null.
            /// </summary>
            private string description;
            /// <summary>
            /// FILETIME-derived UTC date, possibly replaced by the registry value.
            /// </summary>
            private DateTime driverDate;
            private string driverVersion;
            private string manufacturer;
            private string oemUrl;
            private string hardwareId;
            private string provider;
            /// <summary>
            /// True only when some enumerated printer's driver name is contained in this driver's
            /// name.
            /// </summary>
            private bool isSelected;
            #endregion

            #region Getters & Setters

            public string GetName()
            {
                return name;
            }

            public void SetName(string value)
            {
                name = value;
            }

            public int GetVersion()
            {
                return version;
            }

            public void SetVersion(int value)
            {
                version = value;
            }

            public string GetEnvironment()
            {
                return environment;
            }

            public void SetEnvironment(string value)
            {
                environment = value;
            }

            public string GetDriverPath()
            {
                return driverPath;
            }

            public void SetDriverPath(string value)
            {
                driverPath = value;
            }

            public string GetDataFile()
            {
                return dataFile;
            }

            public void SetDataFile(string value)
            {
                dataFile = value;
            }

            public string GetConfigFile()
            {
                return configFile;
            }

            public void SetConfigFile(string value)
            {
                configFile = value;
            }

            public string GetHelpFile()
            {
                return helpFile;
            }

            public void SetHelpFile(string value)
            {
                helpFile = value;
            }

            public string GetDependentFiles()
            {
                return dependentFiles;
            }

            public void SetDependentFiles(string value)
            {
                dependentFiles = value;
            }

            public string GetMonitorName()
            {
                return monitorName;
            }

            public void SetMonitorName(string value)
            {
                monitorName = value;
            }

            public string GetDefaultDataType()
            {
                return defaultDataType;
            }

            public void SetDefaultDataType(string value)
            {
                defaultDataType = value;
            }

            public string GetPreviousNames()
            {
                return previousNames;
            }

            public void SetPreviousNames(string value)
            {
                previousNames = value;
            }

            public string GetDescription()
            {
                return description;
            }

            public void SetDescription(string value)
            {
                description = value;
            }

            public DateTime GetDriverDate()
            {
                return driverDate;
            }

            public void SetDriverDate(DateTime value)
            {
                driverDate = value;
            }

            public string GetDriverVersion()
            {
                return driverVersion;
            }

            public void SetDriverVersion(string value)
            {
                driverVersion = value;
            }

            public string GetManufacturer()
            {
                return manufacturer;
            }

            public void SetManufacturer(string value)
            {
                manufacturer = value;
            }

            public string GetOemUrl()
            {
                return oemUrl;
            }

            public void SetOemUrl(string value)
            {
                oemUrl = value;
            }

            public string GetHardwareId()
            {
                return hardwareId;
            }

            public void SetHardwareId(string value)
            {
                hardwareId = value;
            }

            public string GetProvider()
            {
                return provider;
            }

            public void SetProvider(string value)
            {
                provider = value;
            }

            public bool GetIsSelected()
            {
                return isSelected;
            }

            public void SetIsSelected(bool value)
            {
                isSelected = value;
            }
            #endregion
        }

        #endregion
    }
}
