/*
 * Turns an operating system description into an OperatingSystemInfo, its friendly name or its
 * OperatingSystems value. Each of the three families has a no-argument overload that reads the
 * running machine through Environment.OSVersion and OSHelper, and a string overload that parses a
 * dash-separated platform string. Numeric overloads fill in a null product type or turn a pointer
 * size into a 64-bit flag, then reach the five-argument GetOperatingSystemInfo, where the lookup
 * happens. The name and enum overloads wrap that lookup and take one field from its result. Every
 * overload that does work takes the shared _SyncLock, and because C# locks are reentrant, nested
 * calls on one thread do not deadlock.
 */
using System;

namespace SyteVia.Common
{
    public static class OSUtility
    {
        /// <summary>
        /// Shared by every locking overload so only one thread at a time parses or looks up, and it
        /// is re-entered when one overload calls another.
        /// </summary>
        private static object _SyncLock = new object();

        public static string GetFriendlyOSName()
        {
            // Passes the running system's platform name, major and minor version, product type and
            // 64-bit flag, so the result describes the current machine.
            return OSUtility.GetFriendlyOSName(Environment.OSVersion.Platform.ToString(), Environment.OSVersion.Version.Major, Environment.OSVersion.Version.Minor, OSHelper.ProductType, OSHelper.Is64BitOperatingSystem);
        }

        public static string GetFriendlyOSName(string platformString)
        {
            lock (_SyncLock)
            {
                // Expects "platform-version-pointerSize": for example, "Win32NT-6.1-8" splits into
                // "Win32NT", "6.1" and "8", giving major 6, minor 1 and pointer size 8. A part
                // that contains its own dash gives more than three parts, so parsing is skipped.
                string[] parts = platformString.Split('-');

                if (parts.Length == 3)
                {
                    try
                    {
                        string platformID = parts[0];
                        Version version = new Version(parts[1]);
                        int intPtrSize = Convert.ToInt32(parts[2]);

                        return OSUtility.GetFriendlyOSName(platformID, version.Major, version.Minor, intPtrSize);
                    }
                    catch (Exception)
                    {
                    }
                }

                // Reached when the string does not have three parts or a part fails to parse, and
                // the input is returned unchanged as its own friendly name.
                return platformString;
            }
        }

        public static string GetFriendlyOSName(string platformID, int majorVersion, int? minorVersion, int? intPtrSize)
        {
            // No product type is known on this path, so null is passed on.
            return OSUtility.GetFriendlyOSName(platformID, majorVersion, minorVersion, null, intPtrSize);
        }

        public static string GetFriendlyOSName(string platformID, int majorVersion, int? minorVersion, int? productType, int? intPtrSize)
        {
            // OSHelper.CheckIs64BitIntPtrSize turns the pointer size into the 64-bit flag that the
            // bool overload takes.
            return OSUtility.GetFriendlyOSName(platformID, majorVersion, minorVersion, productType, OSHelper.CheckIs64BitIntPtrSize(intPtrSize));
        }

        public static string GetFriendlyOSName(string platformID, int majorVersion, int? minorVersion, bool is64Bit)
        {
            return OSUtility.GetFriendlyOSName(platformID, majorVersion, minorVersion, null, is64Bit);
        }

        public static string GetFriendlyOSName(string platformID, int majorVersion, int? minorVersion, int? productType, bool is64Bit)
        {
            lock (_SyncLock)
            {
                OperatingSystemInfo operatingSystemInfo = OSUtility.GetOperatingSystemInfo(platformID, majorVersion, minorVersion, productType, is64Bit);

                if (operatingSystemInfo != null)
                {
                    return operatingSystemInfo.FriendlyName;
                }

                // Returns an empty string rather than null when no info is found.
                return string.Empty;
            }
        }

        public static OperatingSystemInfo GetOperatingSystemInfo()
        {
            return OSUtility.GetOperatingSystemInfo(Environment.OSVersion.Platform.ToString(), Environment.OSVersion.Version.Major, Environment.OSVersion.Version.Minor, OSHelper.ProductType, OSHelper.Is64BitOperatingSystem);
        }

        public static OperatingSystemInfo GetOperatingSystemInfo(string platformString)
        {
            lock (_SyncLock)
            {
                string[] parts = platformString.Split('-');

                if (parts.Length == 3)
                {
                    try
                    {
                        string platformID = parts[0];
                        Version version = new Version(parts[1]);
                        int intPtrSize = Convert.ToInt32(parts[2]);

                        return OSUtility.GetOperatingSystemInfo(platformID, version.Major, version.Minor, intPtrSize);
                    }
                    catch (Exception)
                    {
                    }
                }

                // Unlike the name overload, a malformed string gives null instead of echoing the
                // input.
                return null;
            }
        }

        public static OperatingSystemInfo GetOperatingSystemInfo(string platformID, int majorVersion, int? minorVersion, int? intPtrSize)
        {
            return OSUtility.GetOperatingSystemInfo(platformID, majorVersion, minorVersion, null, intPtrSize);
        }

        public static OperatingSystemInfo GetOperatingSystemInfo(string platformID,
            int majorVersion,
            int? minorVersion,
            int? productType,
            int? intPtrSize)
        {
            return OSUtility.GetOperatingSystemInfo(platformID, majorVersion, minorVersion, productType, OSHelper.CheckIs64BitIntPtrSize(intPtrSize));
        }

        public static OperatingSystemInfo GetOperatingSystemInfo(string platformID, int majorVersion, int? minorVersion, bool is64Bit)
        {
            return OSUtility.GetOperatingSystemInfo(platformID, majorVersion, minorVersion, null, is64Bit);
        }

        public static OperatingSystemInfo GetOperatingSystemInfo(string platformID,
            int majorVersion,
            int? minorVersion,
            int? productType,
            bool is64Bit)
        {
            lock (_SyncLock)
            {
                // Any platform name other than exactly "Win32NT", including null, is treated as
                // Win32Windows, and the match is case-sensitive.
                PlatformID platform = PlatformID.Win32Windows;
                switch (platformID)
                {
                    case "Win32NT":
                        platform = PlatformID.Win32NT;
                        break;
                    default:
                        break;
                }

                WindowsProductTypes? actualProductType = null;
                if (productType.HasValue)
                {
                    // Enum.ToObject accepts any integer, so a product type with no matching
                    // WindowsProductTypes member is passed on as it is rather than rejected.
                    actualProductType = (WindowsProductTypes)Enum.ToObject(typeof(WindowsProductTypes), productType.Value);
                }

                OperatingSystemInfo operatingSystemInfo = OperatingSystemInfo.GetOperatingSystemInfo(platform, majorVersion, minorVersion, actualProductType, is64Bit);

                // A failed lookup falls back to the entry for OperatingSystems.Unknown, so this
                // overload returns an Unknown description instead of null.
                return operatingSystemInfo ?? OperatingSystemInfo.GetOperatingSystemInfo(OperatingSystems.Unknown);
            }
        }

        public static OperatingSystems GetOperatingSystemEnum()
        {
            return OSUtility.GetOperatingSystemEnum(Environment.OSVersion.Platform.ToString(), Environment.OSVersion.Version.Major, Environment.OSVersion.Version.Minor, OSHelper.ProductType, OSHelper.Is64BitOperatingSystem);
        }

        public static OperatingSystems GetOperatingSystemEnum(string platformString)
        {
            lock (_SyncLock)
            {
                string[] parts = platformString.Split('-');

                if (parts.Length == 3)
                {
                    try
                    {
                        string platformID = parts[0];
                        Version version = new Version(parts[1]);
                        int intPtrSize = Convert.ToInt32(parts[2]);

                        return OSUtility.GetOperatingSystemEnum(platformID, version.Major, version.Minor, intPtrSize);
                    }
                    catch (Exception)
                    {
                    }
                }

                // A malformed string maps to Unknown, the same value a failed lookup produces.
                return OperatingSystems.Unknown;
            }
        }

        public static OperatingSystems GetOperatingSystemEnum(string platformID, int majorVersion, int? minorVersion, int? intPtrSize)
        {
            return OSUtility.GetOperatingSystemEnum(platformID, majorVersion, minorVersion, null, intPtrSize);
        }

        public static OperatingSystems GetOperatingSystemEnum(string platformID,
            int majorVersion,
            int? minorVersion,
            int? productType,
            int? intPtrSize)
        {
            return OSUtility.GetOperatingSystemEnum(platformID, majorVersion, minorVersion, productType, OSHelper.CheckIs64BitIntPtrSize(intPtrSize));
        }

        public static OperatingSystems GetOperatingSystemEnum(string platformID, int majorVersion, int? minorVersion, bool is64Bit)
        {
            return OSUtility.GetOperatingSystemEnum(platformID, majorVersion, minorVersion, null, is64Bit);
        }

        public static OperatingSystems GetOperatingSystemEnum(string platformID,
            int majorVersion,
            int? minorVersion,
            int? productType,
            bool is64Bit)
        {
            lock (_SyncLock)
            {
                OperatingSystemInfo operatingSystemInfo = OSUtility.GetOperatingSystemInfo(platformID, majorVersion, minorVersion, productType, is64Bit);

                if (operatingSystemInfo != null)
                {
                    return operatingSystemInfo.OperatingSystemEnum;
                }

                return OperatingSystems.Unknown;
            }
        }
    }
}
