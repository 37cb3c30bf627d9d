/*
 * Reads Windows registry values by full key path and checks whether an opened key holds a named
 * value.
 */
using Microsoft.Win32;

namespace SyteVia.Common
{
    public static class RegistryUtility
    {
        public static T GetKey<T>(string registryKey, string valueName)
        {
            return (T)Registry.GetValue(registryKey, valueName, null);
        }

        public static bool SubKeyContainsValue(RegistryKey registryKey, string valueName)
        {
            if (registryKey == null)
            {
                return false;
            }

            string[] valueNames = registryKey.GetValueNames();

            foreach (string name in valueNames)
            {
                // Passing true ignores case, so "Path" and "PATH" both match.
                if (string.Compare(name, valueName, true) == 0)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
