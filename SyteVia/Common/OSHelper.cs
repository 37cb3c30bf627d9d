using System;
using System.Runtime.InteropServices;

namespace SyteVia.Common
{
    /// <summary>
    /// Reads the version, product type and bitness of the operating system.
    /// </summary>
    public static class OSHelper
    {
        #region Native

        /// <summary>
        /// The OSVERSIONINFOEX structure of kernel32.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct OSVERSIONINFOEX
        {
            /// <summary>
            /// Field order, types and the 128-character inline string must match the native
            /// structure exactly, because LayoutKind.Sequential marshals the fields in declaration
            /// order.
            /// </summary>
            public int dwOSVersionInfoSize;
            public int dwMajorVersion;
            public int dwMinorVersion;
            public int dwBuildNumber;
            public int dwPlatformId;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string szCSDVersion;
            public ushort wServicePackMajor;
            public ushort wServicePackMinor;
            public ushort wSuiteMask;
            public byte wProductType;
            public byte wReserved;
        }

        /// <summary>
        /// Bound explicitly to the Unicode entry point to match the Unicode string field.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, EntryPoint = "GetVersionExW")]
        private static extern bool GetVersionEx(ref OSVERSIONINFOEX osVersionInfo);

        #endregion

        #region Public Methods

        /// <summary>
        /// Fills the version information of the operating system.
        /// </summary>
        /// <param name="osVersionInfo">The structure to fill.</param>
        /// <returns>True when the information was read.</returns>
        public static bool GetOSVersionInfoEX(ref OSVERSIONINFOEX osVersionInfo)
        {
            // Must be set before the call, because GetVersionEx uses the size to tell which
            // version of the structure is passed.
            osVersionInfo.dwOSVersionInfoSize = Marshal.SizeOf(typeof(OSVERSIONINFOEX));
            try
            {
                // A failure to load or marshal the call returns false instead of throwing.
                return GetVersionEx(ref osVersionInfo);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Gets whether a pointer size means a 64-bit system; without a size, whether this operating system is 64-bit.
        /// </summary>
        /// <param name="intPtrSize">The pointer size in bytes.</param>
        public static bool CheckIs64BitIntPtrSize(int? intPtrSize)
        {
            // An explicit size wins: 8 bytes means 64-bit, and any other size, such as 4, means
            // 32-bit. Null falls back to the bitness of this operating system.
            return intPtrSize.HasValue ? intPtrSize.Value == 8 : Is64BitOperatingSystem;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets whether the operating system is 64-bit.
        /// </summary>
        public static bool Is64BitOperatingSystem
        {
            get { return Environment.Is64BitOperatingSystem; }
        }

        /// <summary>
        /// Gets the product type of the operating system (1 workstation, 2 domain controller, 3 server), null when unknown.
        /// </summary>
        public static int? ProductType
        {
            get
            {
                var osvi = new OSVERSIONINFOEX();
                // A failed call and a zero product type both count as unknown and give null.
                if (GetOSVersionInfoEX(ref osvi) && osvi.wProductType != 0)
                {
                    return osvi.wProductType;
                }
                return null;
            }
        }

        #endregion
    }
}
