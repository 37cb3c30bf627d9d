/*
 * Defines an attribute that describes one member of the OperatingSystems flags enum, plus static
 * helpers that read those attributes by reflection and convert between enum flags, raw bit masks,
 * names and platform/version data. The lookup maps are built lazily and cached under one shared
 * lock. GetOperatingSystems reflects over the enum values once for the full map and once for the
 * supported-only map, and the other lookups mostly run through one of those maps. A flag
 * combination is split into parts by testing each defined enum value against the mask. Name lists
 * are split and joined on a comma. Instance members expose the constructor arguments, and the
 * superseding and replaced entries are looked up from the full map the first time they are read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SyteVia.Common
{
    /// <summary>
    /// AttributeTargets.All lets the attribute go on any target, but the lookups here only read it
    /// from members of OperatingSystems, and they take the first instance found on each member.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class OperatingSystemInfo : Attribute
    {
        /// <summary>
        /// Used both to split input lists in GetOperatingSystems(string) and to join names in the
        /// Get...Names methods; no space is added after it, so joined output looks like "A,B".
        /// </summary>
        private const string DELIMITER = ",";

        #region Private Members

        /// <summary>
        /// Guards the lazy building of every static cache and is also taken by most public static
        /// methods; C# locks are reentrant, so those methods can call each other on the same thread
        /// without deadlocking.
        /// </summary>
        private static readonly object _SyncLock = new object();

        /// <summary>
        /// Full map of enum value to attribute, for every value that carries the attribute;
        /// volatile so the unlocked first read in GetOperatingSystems sees a dictionary only after
        /// it has been fully built and assigned.
        /// </summary>
        private static volatile Dictionary<OperatingSystems, OperatingSystemInfo> _OperatingSystemMap;
        /// <summary>
        /// Built separately from the full map and holds only supported entries whose attribute
        /// value is neither Unknown nor AllOperatingSystems.
        /// </summary>
        private static volatile Dictionary<OperatingSystems, OperatingSystemInfo> _SupportedOperatingSystemMap;
        /// <summary>
        /// Cached result of Enum.GetValues; GetOperatingSystemEnums returns this same array
        /// instance to every caller.
        /// </summary>
        private static OperatingSystems[] _OperatingSystemEnums;
        /// <summary>
        /// Stays null until AllSupportedOperatingSystems is first read; afterwards it holds the
        /// cached union, even when that union is Unknown.
        /// </summary>
        private static OperatingSystems? _AllSupportedOperatingSystems = null;

        /// <summary>
        /// Raw value of the enum member this attribute describes; OperatingSystemEnum casts it back
        /// to OperatingSystems, and every map lookup keyed on the attribute's own value depends on
        /// it.
        /// </summary>
        private long _BitFlag;
        private string _Abbreviation;
        private string _FriendlyName;
        private string _DisplayName;
        private string _ShortName;
        private OperatingSystem _OperatingSystem;
        private int? _MinorVersion;
        private WindowsProductTypes? _ProductType;
        private bool _Is64Bit;
        /// <summary>
        /// Enum values passed to the constructor; the matching ...Info fields below start null and
        /// are filled from the full map the first time their properties are read.
        /// </summary>
        private OperatingSystems _supersededByOs;
        private OperatingSystemInfo _supersededByOsInfo;
        private OperatingSystems _replacesOs;
        private OperatingSystemInfo _replacesOsInfo;
        private bool _IsSupported;

        #endregion Private Members

        #region Static Members

        /// <summary>
        /// Computed once: ORs onto Unknown the key of every entry in the supported map that is
        /// marked supported and is not Unknown or AllOperatingSystems. For example, supported keys
        /// 1, 2 and 8 give a union with bits 11. Once stored, the value is never recomputed.
        /// </summary>
        public static OperatingSystems AllSupportedOperatingSystems
        {
            get
            {
                // Unlocked fast path. The check repeats inside the lock so that only one thread
                // builds the value.
                if (!_AllSupportedOperatingSystems.HasValue)
                {
                    lock (_SyncLock)
                    {
                        if (!_AllSupportedOperatingSystems.HasValue)
                        {
                            OperatingSystems result = OperatingSystems.Unknown;
                            Dictionary<OperatingSystems, OperatingSystemInfo> listOfOS = GetOperatingSystems(true);
                            if (listOfOS != null && listOfOS.Count > 0)
                            {
                                foreach (KeyValuePair<OperatingSystems, OperatingSystemInfo> pair in listOfOS)
                                {
                                    if (pair.Value != null && pair.Value.IsSupported && ((pair.Key != OperatingSystems.Unknown) && (pair.Key != OperatingSystems.AllOperatingSystems)))
                                    {
                                        result = result | pair.Key;
                                    }
                                }
                            }
                            // Storing a value makes HasValue true, so an empty result (Unknown) is
                            // cached as well and is not retried.
                            _AllSupportedOperatingSystems = result;
                        }
                    }
                }
                return (OperatingSystems)_AllSupportedOperatingSystems;
            }
        }

        /// <summary>
        /// True for null or Unknown. Any other value, including AllOperatingSystems, counts as
        /// non-empty.
        /// </summary>
        public static bool IsNullOrEmpty(OperatingSystems? os)
        {
            lock (_SyncLock)
            {
                return
                    (
                        !os.HasValue ||
                        os == null ||
                        (os.HasValue && IsNullOrEmpty(os.Value))
                    );
            }
        }

        /// <summary>
        /// Unknown is the only value treated as empty; combined flags and AllOperatingSystems are
        /// not empty.
        /// </summary>
        public static bool IsNullOrEmpty(OperatingSystems os)
        {
            return (os == OperatingSystems.Unknown);
        }

        /// <summary>
        /// True when SafeValue.IsNull reports the attribute as null, or when the attribute's own
        /// enum value is Unknown.
        /// </summary>
        public static bool IsNullOrEmpty(OperatingSystemInfo osInfo)
        {
            if (SafeValue.IsNull(osInfo))
            {
                return true;
            }
            return IsNullOrEmpty(osInfo.OperatingSystemEnum);
        }

        /// <summary>
        /// Null or Unknown returns false before any mask test.
        /// </summary>
        public static bool IsAllOperatingSystems(OperatingSystems? os)
        {
            lock (_SyncLock)
            {
                if (IsNullOrEmpty(os))
                {
                    return false;
                }
                return IsAllOperatingSystems(os.Value);
            }
        }
        /// <summary>
        /// True only when os contains every bit of AllSupportedOperatingSystems, and extra bits are
        /// ignored. For example, with a supported union of 11 (1011), os 15 gives 15 &amp; 11 = 11,
        /// so true; os 9 gives 9 &amp; 11 = 9, so false.
        /// </summary>
        public static bool IsAllOperatingSystems(OperatingSystems os)
        {
            lock (_SyncLock)
            {
                if (IsNullOrEmpty(os))
                {
                    return false;
                }
                return ((os & AllSupportedOperatingSystems) == AllSupportedOperatingSystems);
            }
        }
        /// <summary>
        /// Null attributes are false; otherwise the test runs on the attribute's own enum value.
        /// </summary>
        public static bool IsAllOperatingSystems(OperatingSystemInfo osInfo)
        {
            if (SafeValue.IsNull(osInfo))
            {
                return false;
            }
            return IsAllOperatingSystems(osInfo.OperatingSystemEnum);
        }

        /// <summary>
        /// Returns the cached full map, which includes unsupported entries and may include Unknown
        /// or AllOperatingSystems if those members carry the attribute.
        /// </summary>
        public static Dictionary<OperatingSystems, OperatingSystemInfo> GetOperatingSystems()
        {
            return GetOperatingSystems(false);
        }

        /// <summary>
        /// Double-checked lazy build: the volatile cache is read without the lock, then read again
        /// under it. The result is the shared cached dictionary itself, so callers must not add to
        /// or remove from it.
        /// </summary>
        public static Dictionary<OperatingSystems, OperatingSystemInfo> GetOperatingSystems(bool supportedOnly)
        {
            Dictionary<OperatingSystems, OperatingSystemInfo> operatingSystemMap = supportedOnly ? _SupportedOperatingSystemMap : _OperatingSystemMap;
            if (operatingSystemMap == null)
            {
                lock (_SyncLock)
                {
                    operatingSystemMap = supportedOnly ? _SupportedOperatingSystemMap : _OperatingSystemMap;
                    if (operatingSystemMap == null)
                    {
                        operatingSystemMap = new Dictionary<OperatingSystems, OperatingSystemInfo>();
                        // Walks every value Enum.GetValues yields, including Unknown and
                        // AllOperatingSystems; in full mode those are mapped too when they carry
                        // the attribute.
                        foreach (OperatingSystems os in OperatingSystemInfo.GetOperatingSystemEnums())
                        {
                            OperatingSystemInfo osInfo = null;
                            try
                            {
                                Type type = typeof(OperatingSystems);
                                // The member is found by the value's name. Any reflection error is
                                // swallowed below, which leaves osInfo null so that value is
                                // simply left out of the map.
                                System.Reflection.MemberInfo[] memberInfo = type.GetMember(os.ToString());
                                if (memberInfo != null && memberInfo.Length > 0)
                                {
                                    var attributes = memberInfo[0].GetCustomAttributes(typeof(OperatingSystemInfo), true);
                                    if (attributes != null && attributes.Length > 0)
                                    {
                                        osInfo = (OperatingSystemInfo)attributes[0];
                                    }
                                }
                            }
                            catch (Exception) { }
                            if (osInfo != null)
                            {
                                // In supported-only mode the filter checks the attribute's own
                                // enum value, not the key, so an attribute whose BitFlag differs
                                // from the member it sits on is judged by its BitFlag.
                                if (!supportedOnly || (supportedOnly && (osInfo.IsSupported && (osInfo.OperatingSystemEnum != OperatingSystems.Unknown) && (osInfo.OperatingSystemEnum != OperatingSystems.AllOperatingSystems))))
                                {
                                    operatingSystemMap.Add(os, osInfo);
                                }
                            }
                        }
                        // The field is assigned only after the dictionary is filled, so an
                        // unlocked reader at the top never gets a half-built map.
                        if (supportedOnly) _SupportedOperatingSystemMap = operatingSystemMap; else _OperatingSystemMap = operatingSystemMap;
                    }
                }
            }
            return operatingSystemMap;
        }

        /// <summary>
        /// Null or Unknown returns null rather than an empty dictionary, unlike the non-nullable
        /// overload.
        /// </summary>
        public static Dictionary<OperatingSystems, OperatingSystemInfo> GetOperatingSystems(OperatingSystems? os)
        {
            lock (_SyncLock)
            {
                if (IsNullOrEmpty(os))
                {
                    return null;
                }
                return GetOperatingSystems(os.Value);
            }
        }

        /// <summary>
        /// Splits os into every defined enum value whose bits all lie inside it, drops Unknown and
        /// AllOperatingSystems, and looks each one up in the full map, so unsupported entries are
        /// included. If members 1, 2 and 3 existed, os 3 would match all three, the defined
        /// combination included. Values without an attribute are left out.
        /// </summary>
        public static Dictionary<OperatingSystems, OperatingSystemInfo> GetOperatingSystems(OperatingSystems os)
        {
            lock (_SyncLock)
            {
                var results = new Dictionary<OperatingSystems, OperatingSystemInfo>();
                foreach (OperatingSystems entry in GetOperatingSystemEnums(os))
                {
                    if ((entry != OperatingSystems.Unknown) && (entry != OperatingSystems.AllOperatingSystems))
                    {
                        OperatingSystemInfo osInfo = GetOperatingSystemInfo(entry);
                        if (osInfo != null)
                        {
                            results.Add(entry, osInfo);
                        }
                    }
                }
                return results;
            }
        }

        /// <summary>
        /// Parses a comma-separated list and trims each item. Each item is compared
        /// case-insensitively with six fields of each full-map entry. Null or empty input gives an
        /// empty dictionary.
        /// </summary>
        public static Dictionary<OperatingSystems, OperatingSystemInfo> GetOperatingSystems(string os)
        {
            lock (_SyncLock)
            {
                var results = new Dictionary<OperatingSystems, OperatingSystemInfo>();
                if (!string.IsNullOrEmpty(os))
                {
                    var inputSplit = os.Split(new string[] { DELIMITER }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (var item in inputSplit)
                    {
                        string entry = item.Trim();
                        // Entries already in the results are skipped before comparing, and the
                        // loop stops at the first new match. So an item matching several entries
                        // adds only the first in the map's enumeration order, and a repeated item
                        // adds the next matching entry instead.
                        foreach (KeyValuePair<OperatingSystems, OperatingSystemInfo> pair in GetOperatingSystems())
                        {
                            if (!results.ContainsKey(pair.Key))
                            {
                                if (string.Compare(pair.Value.Abbreviation, entry, true) == 0 || string.Compare(pair.Value.FriendlyName, entry, true) == 0 || string.Compare(pair.Value.DisplayName, entry, true) == 0 || string.Compare(pair.Value.ShortName, entry, true) == 0 || string.Compare(pair.Value.VersionString, entry, true) == 0 || string.Compare(pair.Value.OperatingSystemEnum.ToString(), entry, true) == 0)
                                {
                                    results.Add(pair.Key, pair.Value);
                                    break;
                                }
                            }
                        }
                    }
                }
                return results;
            }
        }

        /// <summary>
        /// Returns supported entries whose key shares at least one bit with the mask. For example,
        /// mask 6 with supported keys 2, 4 and 8 gives 2 and 4, since 2&amp;6=2, 4&amp;6=4 and
        /// 8&amp;6=0. A null mask gives an empty dictionary.
        /// </summary>
        public static Dictionary<OperatingSystems, OperatingSystemInfo> GetOperatingSystems(long? osBitFlag)
        {
            lock (_SyncLock)
            {
                var results = new Dictionary<OperatingSystems, OperatingSystemInfo>();
                if (osBitFlag.HasValue && osBitFlag != null)
                {
                    foreach (KeyValuePair<OperatingSystems, OperatingSystemInfo> pair in GetOperatingSystems(true))
                    {
                        if (pair.Value != null && pair.Value.IsSupported && ((pair.Key != OperatingSystems.Unknown) && (pair.Key != OperatingSystems.AllOperatingSystems)))
                        {
                            // The key is widened to long, and the lifted & on long? can only be
                            // null if the mask is null, which the outer check has already ruled
                            // out.
                            long? val = (long)pair.Key & osBitFlag;
                            if (val != 0 || val == null)
                            {
                                results.Add(pair.Key, pair.Value);
                            }
                        }
                    }
                }
                return results;
            }
        }

        /// <summary>
        /// Null or Unknown gives an empty string.
        /// </summary>
        public static string GetOperatingSystemFriendlyNames(OperatingSystems? os)
        {
            lock (_SyncLock)
            {
                if (IsNullOrEmpty(os))
                {
                    return string.Empty;
                }
                return GetOperatingSystemFriendlyNames(os.Value);
            }
        }

        /// <summary>
        /// Appends the FriendlyName of every supported entry whose bits lie fully inside os, in the
        /// order GetOperatingSystemEnums yields them. Entries that are unsupported or lack an
        /// attribute are dropped without notice. Two matches named "A" and "B" give "A,B"; no match
        /// gives an empty string.
        /// </summary>
        public static string GetOperatingSystemFriendlyNames(OperatingSystems os)
        {
            lock (_SyncLock)
            {
                StringBuilder result = new StringBuilder();
                foreach (OperatingSystems entry in GetOperatingSystemEnums(os))
                {
                    if ((entry != OperatingSystems.Unknown) && (entry != OperatingSystems.AllOperatingSystems))
                    {
                        OperatingSystemInfo osInfo = GetOperatingSystemInfo(entry);
                        if (osInfo != null && osInfo.IsSupported)
                        {
                            if (result.Length > 0)
                            {
                                result.Append(DELIMITER);
                            }
                            result.Append(osInfo.FriendlyName);
                        }
                    }
                }
                return result.ToString();
            }
        }

        /// <summary>
        /// Null or Unknown gives an empty string.
        /// </summary>
        public static string GetOperatingSystemDisplayNames(OperatingSystems? os)
        {
            lock (_SyncLock)
            {
                if (IsNullOrEmpty(os))
                {
                    return string.Empty;
                }
                return GetOperatingSystemDisplayNames(os.Value);
            }
        }

        /// <summary>
        /// Same walk and filtering as GetOperatingSystemFriendlyNames, but it joins the DisplayName
        /// values, which come from the constructor's rewrite of the friendly name.
        /// </summary>
        public static string GetOperatingSystemDisplayNames(OperatingSystems os)
        {
            lock (_SyncLock)
            {
                StringBuilder result = new StringBuilder();
                foreach (OperatingSystems entry in GetOperatingSystemEnums(os))
                {
                    if ((entry != OperatingSystems.Unknown) && (entry != OperatingSystems.AllOperatingSystems))
                    {
                        OperatingSystemInfo osInfo = GetOperatingSystemInfo(entry);
                        if (osInfo != null && osInfo.IsSupported)
                        {
                            if (result.Length > 0)
                            {
                                result.Append(DELIMITER);
                            }
                            result.Append(osInfo.DisplayName);
                        }
                    }
                }
                return result.ToString();
            }
        }

        /// <summary>
        /// Null or Unknown gives an empty string.
        /// </summary>
        public static string GetOperatingSystemShortNames(OperatingSystems? os)
        {
            lock (_SyncLock)
            {
                if (IsNullOrEmpty(os))
                {
                    return string.Empty;
                }
                return GetOperatingSystemShortNames(os.Value);
            }
        }

        /// <summary>
        /// Same walk and filtering as GetOperatingSystemFriendlyNames, but it joins ShortName
        /// values.
        /// </summary>
        public static string GetOperatingSystemShortNames(OperatingSystems os)
        {
            lock (_SyncLock)
            {
                StringBuilder result = new StringBuilder();
                foreach (OperatingSystems entry in GetOperatingSystemEnums(os))
                {
                    if ((entry != OperatingSystems.Unknown) && (entry != OperatingSystems.AllOperatingSystems))
                    {
                        OperatingSystemInfo osInfo = GetOperatingSystemInfo(entry);
                        if (osInfo != null && osInfo.IsSupported)
                        {
                            if (result.Length > 0)
                            {
                                result.Append(DELIMITER);
                            }
                            result.Append(osInfo.ShortName);
                        }
                    }
                }
                return result.ToString();
            }
        }

        /// <summary>
        /// Null or Unknown gives an empty string.
        /// </summary>
        public static string GetOperatingSystemAbbreviations(OperatingSystems? os)
        {
            lock (_SyncLock)
            {
                if (IsNullOrEmpty(os))
                {
                    return string.Empty;
                }
                return GetOperatingSystemAbbreviations(os.Value);
            }
        }

        /// <summary>
        /// Same walk and filtering as GetOperatingSystemFriendlyNames, but it joins Abbreviation
        /// values.
        /// </summary>
        public static string GetOperatingSystemAbbreviations(OperatingSystems os)
        {
            lock (_SyncLock)
            {
                StringBuilder result = new StringBuilder();
                foreach (OperatingSystems entry in GetOperatingSystemEnums(os))
                {
                    if ((entry != OperatingSystems.Unknown) && (entry != OperatingSystems.AllOperatingSystems))
                    {
                        OperatingSystemInfo osInfo = GetOperatingSystemInfo(entry);
                        if (osInfo != null && osInfo.IsSupported)
                        {
                            if (result.Length > 0)
                            {
                                result.Append(DELIMITER);
                            }
                            result.Append(osInfo.Abbreviation);
                        }
                    }
                }
                return result.ToString();
            }
        }

        /// <summary>
        /// Null or Unknown gives null.
        /// </summary>
        public static OperatingSystemInfo GetOperatingSystemInfo(OperatingSystems? os)
        {
            lock (_SyncLock)
            {
                if (IsNullOrEmpty(os))
                {
                    return null;
                }
                return GetOperatingSystemInfo(os.Value);
            }
        }

        /// <summary>
        /// Exact key lookup in the full map, so a combined value that is not itself a defined,
        /// attributed member gives null; unsupported entries are returned.
        /// </summary>
        public static OperatingSystemInfo GetOperatingSystemInfo(OperatingSystems os)
        {
            lock (_SyncLock)
            {
                var map = OperatingSystemInfo.GetOperatingSystems();
                if (map.ContainsKey(os))
                {
                    return map[os];
                }
                return null;
            }
        }

        /// <summary>
        /// Compares the whole input, case-insensitively, with the same six fields the string
        /// overload of GetOperatingSystems uses, and returns the first match in map order. The
        /// input is neither split nor trimmed here, so "A,B" or " A" only matches if a field equals
        /// it exactly.
        /// </summary>
        public static OperatingSystemInfo GetOperatingSystemInfo(string os)
        {
            lock (_SyncLock)
            {
                if (string.IsNullOrEmpty(os))
                {
                    return null;
                }
                foreach (KeyValuePair<OperatingSystems, OperatingSystemInfo> pair in GetOperatingSystems())
                {
                    if (string.Compare(pair.Value.Abbreviation, os, true) == 0 || string.Compare(pair.Value.FriendlyName, os, true) == 0 || string.Compare(pair.Value.DisplayName, os, true) == 0 || string.Compare(pair.Value.ShortName, os, true) == 0 || string.Compare(pair.Value.VersionString, os, true) == 0 || string.Compare(pair.Value.OperatingSystemEnum.ToString(), os, true) == 0)
                    {
                        return pair.Value;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Returns the first full-map entry with the same platform and major version that also
        /// passes the optional checks. Bitness, minor version and product type are each checked
        /// only when both the argument and the entry have a value. For example, Win32NT, major 6,
        /// no minor, 64-bit returns the first 64-bit major-6 entry whatever its minor. No match
        /// gives null, and unsupported entries can be returned.
        /// </summary>
        public static OperatingSystemInfo GetOperatingSystemInfo(PlatformID platform, int majorVersion, int? minorVersion, WindowsProductTypes? productType, bool? is64Bit)
        {
            lock (_SyncLock)
            {
                if (productType != null && productType.HasValue)
                {
                    // Before any comparison, DomainController is treated as Server and Unknown as
                    // Workstation; other product types pass through unchanged.
                    switch ((WindowsProductTypes)productType)
                    {
                        case WindowsProductTypes.DomainController:
                            productType = WindowsProductTypes.Server;
                            break;
                        case WindowsProductTypes.Unknown:
                            productType = WindowsProductTypes.Workstation;
                            break;
                    }
                }
                foreach (KeyValuePair<OperatingSystems, OperatingSystemInfo> pair in GetOperatingSystems())
                {
                    if (pair.Value.Platform == platform && pair.Value.MajorVersion == majorVersion)
                    {
                        if (is64Bit == null || !is64Bit.HasValue || pair.Value.Is64Bit == is64Bit)
                        {
                            bool sameVersion = true;
                            // sameVersion starts true, and each failed optional check moves on to
                            // the next entry through continue, so reaching the return means every
                            // check that applied has passed.
                            if (sameVersion && minorVersion != null && minorVersion.HasValue && pair.Value.MinorVersion != null && pair.Value.MinorVersion.HasValue)
                            {
                                sameVersion = pair.Value.MinorVersion == minorVersion;
                                if (!sameVersion) continue;
                            }
                            if (sameVersion && productType != null && productType.HasValue && pair.Value.ProductType != null && pair.Value.ProductType.HasValue)
                            {
                                sameVersion = pair.Value.ProductType == productType;
                                if (!sameVersion) continue;
                            }
                            if (sameVersion)
                            {
                                return pair.Value;
                            }
                        }
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Lazily caches every value of OperatingSystems; Enum.GetValues orders them by unsigned
        /// magnitude, and that order sets the order of joined names and decomposed flags.
        /// </summary>
        public static OperatingSystems[] GetOperatingSystemEnums()
        {
            if (_OperatingSystemEnums == null)
            {
                lock (_SyncLock)
                {
                    if (_OperatingSystemEnums == null)
                    {
                        List<OperatingSystems> enums = new List<OperatingSystems>();
                        foreach (OperatingSystems os in Enum.GetValues(typeof(OperatingSystems)))
                        {
                            enums.Add(os);
                        }
                        _OperatingSystemEnums = enums.ToArray();
                    }
                }
            }
            return _OperatingSystemEnums;
        }

        /// <summary>
        /// Null or Unknown gives null, not an empty array.
        /// </summary>
        public static OperatingSystems[] GetOperatingSystemEnums(OperatingSystems? os)
        {
            lock (_SyncLock)
            {
                if (IsNullOrEmpty(os))
                {
                    return null;
                }
                return GetOperatingSystemEnums(os.Value);
            }
        }
        /// <summary>
        /// Keeps every defined value whose bits are all contained in os, tested as (os &amp; entry)
        /// == entry. For example, with members 1, 2 and 4, os 5 keeps 1 and 4. Unknown or
        /// AllOperatingSystems can also pass this test, which is why callers filter them out.
        /// </summary>
        public static OperatingSystems[] GetOperatingSystemEnums(OperatingSystems os)
        {
            lock (_SyncLock)
            {
                List<OperatingSystems> results = new List<OperatingSystems>();
                foreach (var entry in GetOperatingSystemEnums())
                {
                    if ((os & entry) == entry)
                    {
                        results.Add(entry);
                    }
                }
                return results.ToArray();
            }
        }

        /// <summary>
        /// Turns a comma-separated name list into enum values through the string overload of
        /// GetOperatingSystems, keeping each value once.
        /// </summary>
        public static OperatingSystems[] GetOperatingSystemEnums(string os)
        {
            lock (_SyncLock)
            {
                var operatingSystems = GetOperatingSystems(os);
                List<OperatingSystems> results = new List<OperatingSystems>();
                foreach (KeyValuePair<OperatingSystems, OperatingSystemInfo> pair in operatingSystems)
                {
                    if (!results.Contains(pair.Key))
                    {
                        results.Add(pair.Key);
                    }
                }
                return results.ToArray();
            }
        }

        /// <summary>
        /// ORs every matched key onto Unknown. Names matching keys 1 and 4 give a value with bits
        /// 5; no match leaves Unknown.
        /// </summary>
        public static OperatingSystems GetOperatingSystemValues(string os)
        {
            lock (_SyncLock)
            {
                var operatingSystems = GetOperatingSystems(os);
                OperatingSystems result = OperatingSystems.Unknown;
                foreach (KeyValuePair<OperatingSystems, OperatingSystemInfo> pair in operatingSystems)
                {
                    result = CombineOperatingSystems(result, pair.Key);
                }
                return result;
            }
        }

        /// <summary>
        /// A null mask returns null before the lock is taken. Otherwise the result is rebuilt only
        /// from supported, attributed members that share a bit with the mask. Mask 6 with supported
        /// keys 2, 4 and 8 gives 6, while a mask whose bits match no supported member gives
        /// Unknown.
        /// </summary>
        public static OperatingSystems? GetOperatingSystemValues(long? osBitFlag)
        {
            if (osBitFlag == null || !osBitFlag.HasValue)
            {
                return null;
            }
            lock (_SyncLock)
            {
                var operatingSystems = GetOperatingSystems(osBitFlag);
                OperatingSystems result = OperatingSystems.Unknown;
                foreach (KeyValuePair<OperatingSystems, OperatingSystemInfo> pair in operatingSystems)
                {
                    result = CombineOperatingSystems(result, pair.Key);
                }
                return result;
            }
        }

        /// <summary>
        /// Either side null or Unknown gives Unknown; otherwise the intersection.
        /// </summary>
        public static OperatingSystems CompareOperatingSystems(OperatingSystems? os1, OperatingSystems? os2)
        {
            lock (_SyncLock)
            {
                if (IsNullOrEmpty(os1))
                {
                    return OperatingSystems.Unknown;
                }
                if (IsNullOrEmpty(os2))
                {
                    return OperatingSystems.Unknown;
                }
                return CompareOperatingSystems(os1.Value, os2.Value);
            }
        }

        /// <summary>
        /// Bitwise intersection; for example 6 &amp; 3 = 2.
        /// </summary>
        public static OperatingSystems CompareOperatingSystems(OperatingSystems os1, OperatingSystems os2)
        {
            return os1 & os2;
        }

        /// <summary>
        /// Union that treats null and Unknown as absent: if one side is empty the other comes back
        /// unchanged, and if both are empty the result is Unknown.
        /// </summary>
        public static OperatingSystems CombineOperatingSystems(OperatingSystems? os1, OperatingSystems? os2)
        {
            lock (_SyncLock)
            {
                if (IsNullOrEmpty(os1))
                {
                    if (IsNullOrEmpty(os2))
                    {
                        return OperatingSystems.Unknown;
                    }
                    return os2.Value;
                }
                if (IsNullOrEmpty(os2))
                {
                    return os1.Value;
                }
                return CombineOperatingSystems(os1.Value, os2.Value);
            }
        }

        /// <summary>
        /// Bitwise union; for example 4 | 1 = 5.
        /// </summary>
        public static OperatingSystems CombineOperatingSystems(OperatingSystems os1, OperatingSystems os2)
        {
            return os1 | os2;
        }

        #endregion Static Members

        #region Construct

        /// <summary>
        /// Attribute arguments cannot have nullable types, so this form takes plain values with
        /// has... switches. A false switch turns minorVersion or productType into null before the
        /// call reaches the main constructor.
        /// </summary>
        public OperatingSystemInfo(long bitFlag, string abbreviation, string friendlyName, string shortName, PlatformID platform, int majorVersion, int minorVersion, bool hasMinorVersion, WindowsProductTypes productType, bool hasProductType, bool is64Bit, OperatingSystems supersededByOs, OperatingSystems replacesOs, bool isSupported)
            : this(bitFlag, abbreviation, friendlyName, shortName, platform, majorVersion, hasMinorVersion ? minorVersion : (int?)null, hasProductType ? productType : (WindowsProductTypes?)null, is64Bit, supersededByOs, replacesOs, isSupported)
        {
        }

        /// <summary>
        /// DisplayName is derived from friendlyName by removing dots and turning hyphens into
        /// spaces, so "Ab.C-D" becomes "AbC D". friendlyName must not be null, since Replace is
        /// called on it. A missing minor version is built into Version as 0, so major 6 with no
        /// minor gives Version 6.0 while MinorVersion stays null.
        /// </summary>
        public OperatingSystemInfo(long bitFlag, string abbreviation, string friendlyName, string shortName, PlatformID platform, int majorVersion, int? minorVersion, WindowsProductTypes? productType, bool is64Bit, OperatingSystems supersededByOs, OperatingSystems replacesOs, bool isSupported)
        {
            _BitFlag = bitFlag;
            _Abbreviation = abbreviation;
            _FriendlyName = friendlyName;
            _DisplayName = friendlyName.Replace(".", "").Replace("-", " ");
            _ShortName = shortName;
            _MinorVersion = minorVersion;
            _OperatingSystem = new OperatingSystem(platform, new Version(majorVersion, minorVersion ?? 0));
            _ProductType = productType;
            _Is64Bit = is64Bit;
            _supersededByOs = supersededByOs;
            _replacesOs = replacesOs;
            _IsSupported = isSupported;
        }
        #endregion Construct

        #region Public

        public long BitFlag { get { return _BitFlag; } }
        /// <summary>
        /// Cast of the attribute's own BitFlag, which the code does not tie to the enum member the
        /// attribute sits on.
        /// </summary>
        public OperatingSystems OperatingSystemEnum
        {
            get
            {
                return (OperatingSystems)BitFlag;
            }
        }
        public string Abbreviation { get { return _Abbreviation; } }
        public string FriendlyName { get { return _FriendlyName; } }
        public string DisplayName { get { return _DisplayName; } }
        public string ShortName { get { return _ShortName; } }

        /// <summary>
        /// Platform, Version, VersionString and MajorVersion are all read back from the
        /// OperatingSystem object built in the constructor.
        /// </summary>
        public PlatformID Platform { get { return _OperatingSystem.Platform; } }
        public Version Version { get { return _OperatingSystem.Version; } }
        public string VersionString { get { return _OperatingSystem.VersionString; } }
        public int MajorVersion { get { return _OperatingSystem.Version.Major; } }
        public int? MinorVersion { get { return _MinorVersion; } }
        public WindowsProductTypes? ProductType { get { return _ProductType; } }
        public bool Is64Bit { get { return _Is64Bit; } }
        public OperatingSystems SupersededByOs { get { return _supersededByOs; } }
        /// <summary>
        /// True whenever SupersededByOs is anything other than Unknown.
        /// </summary>
        public bool IsSupersededOs { get { return !IsNullOrEmpty(SupersededByOs); } }
        /// <summary>
        /// Resolved by an exact lookup in the full map and then cached. A combined or unattributed
        /// value gives null and is looked up again on the next read.
        /// </summary>
        public OperatingSystemInfo SupersededByOsInfo
        {
            get
            {
                if (!IsNullOrEmpty(SupersededByOs) && _supersededByOsInfo == null)
                {
                    _supersededByOsInfo = GetOperatingSystemInfo(SupersededByOs);
                }
                return _supersededByOsInfo;
            }
        }
        public OperatingSystems ReplacesOs { get { return _replacesOs; } }
        /// <summary>
        /// True whenever ReplacesOs is anything other than Unknown.
        /// </summary>
        public bool IsReplacementOs { get { return !IsNullOrEmpty(ReplacesOs); } }
        /// <summary>
        /// Same lazy resolution as SupersededByOsInfo: cached once found, looked up again while the
        /// result is null.
        /// </summary>
        public OperatingSystemInfo ReplacesOsInfo
        {
            get
            {
                if (!IsNullOrEmpty(ReplacesOs) && _replacesOsInfo == null)
                {
                    _replacesOsInfo = GetOperatingSystemInfo(ReplacesOs);
                }
                return _replacesOsInfo;
            }
        }
        public bool IsSupported { get { return _IsSupported; } }

        /// <summary>
        /// Formats as platform, version and a number chosen by Is64Bit, separated by hyphens. For
        /// example, Win32NT with version 6.1 and 64-bit gives "Win32NT-6.1-8", and a 32-bit entry
        /// with no minor gives "Win32NT-6.0-4".
        /// </summary>
        public string PlatformString
        {
            get
            {
                return string.Format("{0}-{1}-{2}", Platform, Version.ToString(), Is64Bit ? 8 : 4);
            }
        }

        #endregion Public

        #region Override

        /// <summary>
        /// Returns FriendlyName, which is also one of the fields the name-based lookups match
        /// against.
        /// </summary>
        public override string ToString()
        {
            return FriendlyName;
        }

        #endregion Override

    }
}
