/*
 * Converts loosely typed values, such as fields that may hold null or DBNull, into booleans,
 * dates, time spans, strings, numbers, GUIDs, URIs, versions, types, assemblies and enums,
 * returning a default instead of letting conversion failures escape. Most target types get a
 * family of overloads. The Nullable form that takes a default does the real work: it tests IsNull
 * first, then catches any conversion exception and returns its default. The shorter Nullable form
 * passes a null default, and the plain form turns a null result into the caller's default or the
 * matching Default field. The Generic methods choose one of these families from a runtime or
 * generic type, after first trying the framework TypeConverter for that type.
 */
namespace SyteVia.Common
{
    using System;
    using System.ComponentModel;
    using System.Reflection;

    /// <summary>
    /// Used to identify a given data value is null or can we safely convert the value into requested 
    /// data type.
    /// </summary>
    public static class SafeValue
    {
        #region Public Constants

        /// <summary>
        /// Plain overloads fall back to these fields when no default is passed;
        /// DateTimeIsNullOrEmpty treats MinValue as empty, so a failed DateTime conversion tests as
        /// empty.
        /// </summary>
        public static readonly DateTime DefaultDateTime = System.DateTime.MinValue;

        /// <summary>
        /// TimeSpanIsNullOrEmpty treats Zero as empty, so a failed TimeSpan conversion also tests
        /// as empty.
        /// </summary>
        public static readonly TimeSpan DefaultTimeSpan = System.TimeSpan.Zero;

        public const bool DefaultBool = false;

        public static readonly string DefaultString = string.Empty;

        /// <summary>
        /// The numeric defaults are -1, so through Short, Integer, Long, Decimal, Float or Double a
        /// real -1 in the input cannot be told apart from a failed conversion; use the Nullable
        /// overloads when -1 is a valid value.
        /// </summary>
        public const short DefaultShort = -1;

        public const int DefaultInteger = -1;

        public const long DefaultLong = -1;

        public static readonly decimal DefaultDecimal = decimal.MinusOne;

        public const float DefaultFloat = -1.0f;

        public const double DefaultDouble = -1.0;

        public static readonly Guid DefaultGuid = System.Guid.Empty;

        /// <summary>
        /// Reference-type defaults are null, so the plain Uri, Version, Type, AssemblyName and
        /// Assembly overloads return null on failure; the not-null tests in NullableType and
        /// NullableAssembly compare against these fields.
        /// </summary>
        public static readonly Uri DefaultUri = null;

        public static readonly Version DefaultVersion = null;

        public static readonly Type DefaultType = null;

        public static readonly AssemblyName DefaultAssemblyName = null;

        public static readonly Assembly DefaultAssembly = null;

        #endregion Public Constants

        #region Base Functions

        /// <summary>
        /// Both a null reference and DBNull.Value, which ADO.NET uses for database NULLs, count as
        /// missing; every Nullable conversion and both Generic methods check this before any
        /// Convert call.
        /// </summary>
        public static bool IsNull(object value)
        {
            if (object.ReferenceEquals(value, null))
            {
                return true;
            }

            if (object.ReferenceEquals(value, DBNull.Value))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Compares identity only: two separately boxed equal numbers are not equal, and null
        /// equals null, which is how the Type and Assembly code uses it as a not-null test against
        /// the null Default fields.
        /// </summary>
        public static bool ReferenceEquals(object value1, object value2)
        {
            return object.ReferenceEquals(value1, value2);
        }

        #endregion Base Functions

        #region Bool Functions

        public static bool Bool(object value)
        {
            return SafeValue.Bool(value, DefaultBool);
        }

        /// <summary>
        /// Replaces a null result from NullableBool with defaultValue, e.g. Bool(DBNull.Value)
        /// gives false, and Bool("maybe", true) gives true because none of the string rules match.
        /// </summary>
        public static bool Bool(object value, bool defaultValue)
        {
            bool? retValue = SafeValue.NullableBool(value);
            if (retValue == null)
            {
                return defaultValue;
            }

            return retValue.Value;
        }

        public static bool? NullableBool(object value)
        {
            return NullableBool(value, null);
        }

        public static bool? NullableBool(object value, bool? defaultValue)
        {
            if (IsNull(value))
            {
                return defaultValue;
            }

            // Strings get their own chain of rules; the text is trimmed first so the word and
            // number checks in the catch block also match padded input.
            if (value is string)
            {
                string text = ((string)value).Trim();
                try
                {
                    // bool.Parse accepts only true or false, in any case; any other text throws,
                    // and the catch block then tries the remaining rules in order.
                    return bool.Parse(text);
                }
                catch (Exception exp)
                {
                    // Empty or all-space text counts as missing rather than false.
                    if (string.IsNullOrEmpty(text))
                    {
                        return defaultValue;
                    }

                    // Word matches ignore case: YES and OK give true, NO and CANCEL give false,
                    // e.g. " ok " trims to "ok" and returns true.
                    if (string.Compare(text, "YES", true) == 0)
                    {
                        return true;
                    }

                    if (string.Compare(text, "NO", true) == 0)
                    {
                        return false;
                    }

                    if (string.Compare(text, "OK", true) == 0)
                    {
                        return true;
                    }

                    if (string.Compare(text, "CANCEL", true) == 0)
                    {
                        return false;
                    }

                    // Integer text is tried last, and any value other than zero is true, so "0"
                    // gives false and "2" or "-1" gives true, while "1.5" fails Convert.ToInt32
                    // and ends at the default.
                    int? retValue = SafeValue.NullableInteger(text);
                    if (retValue != null)
                    {
                        return (retValue.Value == 0 ? false : true);
                    }

                    return defaultValue;
                }
            }

            // Non-strings go through Convert.ToBoolean, where a number is false only when it is
            // zero; a type with no boolean conversion, such as a DateTime, throws and yields the
            // default.
            try
            {
                return Convert.ToBoolean(value);
            }
            catch (Exception exp)
            {
            }

            return defaultValue;
        }

        #endregion Bool Functions

        #region DateTime Functions

        public static DateTime DateTime(object value)
        {
            return SafeValue.DateTime(value, DefaultDateTime);
        }

        public static DateTime DateTime(object value, DateTime defaultValue)
        {
            DateTime? retValue = SafeValue.NullableDateTime(value);
            if (retValue == null)
            {
                return defaultValue;
            }

            return retValue.Value;
        }

        public static DateTime? NullableDateTime(object value)
        {
            return NullableDateTime(value, null);
        }

        public static DateTime? NullableDateTime(object value, DateTime? defaultValue)
        {
            if (IsNull(value))
            {
                return defaultValue;
            }

            if (value is string)
            {
                try
                {
                    // DateTime.Parse uses the current culture, so the same numeric day and month
                    // text can be read differently on threads with different cultures.
                    return System.DateTime.Parse((string)value);
                }
                catch (Exception exp)
                {
                    // Ignore exception, let next try conversion
                }
            }

            // Non-strings, and strings that DateTime.Parse rejected, get a second attempt here; a
            // boxed DateTime comes back unchanged, while a number throws InvalidCastException and
            // ends at the default.
            try
            {
                return Convert.ToDateTime(value);
            }
            catch (Exception exp)
            {
            }

            return defaultValue;
        }

        /// <summary>
        /// Both ends of the DateTime range count as empty, which covers DefaultDateTime; a genuine
        /// MinValue or MaxValue held in data is reported as empty too.
        /// </summary>
        public static bool DateTimeIsNullOrEmpty(DateTime value)
        {
            if (value == System.DateTime.MinValue || value == System.DateTime.MaxValue)
            {
                return true;
            }

            return false;
        }

        #endregion DateTime Functions

        #region TimeSpan Functions

        public static TimeSpan TimeSpan(object value)
        {
            return SafeValue.TimeSpan(value, DefaultTimeSpan);
        }

        public static TimeSpan TimeSpan(object value, TimeSpan defaultValue)
        {
            TimeSpan? retValue = SafeValue.NullableTimeSpan(value);
            if (retValue == null)
            {
                return defaultValue;
            }

            return retValue.Value;
        }

        public static TimeSpan? NullableTimeSpan(object value)
        {
            return NullableTimeSpan(value, null);
        }

        public static TimeSpan? NullableTimeSpan(object value, TimeSpan? defaultValue)
        {
            if (IsNull(value))
            {
                return defaultValue;
            }

            // Only a boxed TimeSpan or a string is accepted; numbers such as a tick count are not
            // converted and return the default.
            if (value is TimeSpan)
            {
                return (TimeSpan)value;
            }

            if (value is string)
            {
                try
                {
                    // TimeSpan.Parse reads "01:30:00" as ninety minutes, while a bare integer such
                    // as "2" means two days, not hours or seconds.
                    return System.TimeSpan.Parse((string)value);
                }
                catch (Exception exp)
                {
                }
            }

            return defaultValue;
        }

        public static bool TimeSpanIsNullOrEmpty(TimeSpan value)
        {
            // Zero counts as empty along with both range limits, so a real zero-length interval
            // looks the same as a failed conversion.
            if (value == System.TimeSpan.Zero || value == System.TimeSpan.MinValue || value == System.TimeSpan.MaxValue)
            {
                return true;
            }

            return false;
        }

        #endregion TimeSpan Functions

        #region String Functions

        public static string String(object value)
        {
            return SafeValue.String(value, DefaultString);
        }


        public static string String(object value, string defaultValue)
        {
            string retValue = SafeValue.NullableString(value);
            // The second ?? guarantees a non-null result even when the caller passes a null
            // default, so String never returns null, while NullableString can.
            return retValue ?? defaultValue ?? string.Empty;
        }

        public static string NullableString(object value)
        {
            return SafeValue.NullableString(value, null);
        }

        public static string NullableString(object value, string defaultValue)
        {
            if (IsNull(value))
            {
                return defaultValue;
            }

            try
            {
                string retValue = Convert.ToString(value);
                // An empty result, from an empty string or from a ToString that returns nothing,
                // is replaced by defaultValue, so NullableString("") returns null.
                if (string.IsNullOrEmpty(retValue))
                {
                    retValue = defaultValue;
                }

                return retValue;
            }
            catch (Exception exp)
            {
            }

            // Reached only when Convert.ToString throws, for instance from a ToString override
            // that fails.
            return defaultValue;
        }

        #endregion String Functions

        #region Number Type Functions

        public static short Short(object value)
        {
            return SafeValue.Short(value, DefaultShort);
        }

        public static short Short(object value, short defaultValue)
        {
            short? retValue = SafeValue.NullableShort(value);
            if (retValue == null)
            {
                return defaultValue;
            }

            return retValue.Value;
        }

        public static short? NullableShort(object value)
        {
            return NullableShort(value, null);
        }

        public static short? NullableShort(object value, short? defaultValue)
        {
            if (IsNull(value))
            {
                return defaultValue;
            }

            try
            {
                // Convert.ToInt16 parses numeric text with the current culture and throws
                // OverflowException outside -32768 to 32767, so 40000 gives the default; a
                // fractional number rounds to even, e.g. 2.5 becomes 2.
                return Convert.ToInt16(value);
            }
            catch (Exception exp)
            {
            }
            return defaultValue;
        }

        public static int Integer(object value)
        {
            return SafeValue.Integer(value, DefaultInteger);
        }

        public static int Integer(object value, int defaultValue)
        {
            int? retValue = SafeValue.NullableInteger(value);
            if (retValue == null)
            {
                return defaultValue;
            }

            return retValue.Value;
        }

        public static int? NullableInteger(object value)
        {
            return NullableInteger(value, null);
        }

        public static int? NullableInteger(object value, int? defaultValue)
        {
            if (IsNull(value))
            {
                return defaultValue;
            }

            try
            {
                // A double 3.7 rounds to 4, but the string "3.7" throws FormatException because
                // integer parsing rejects a decimal point, so that case returns the default.
                return Convert.ToInt32(value);
            }
            catch (Exception exp)
            {
            }
            return defaultValue;
        }

        public static long Long(object value)
        {
            return SafeValue.Long(value, DefaultLong);
        }

        public static long Long(object value, long defaultValue)
        {
            long? retValue = SafeValue.NullableLong(value);
            if (retValue == null)
            {
                return defaultValue;
            }

            return retValue.Value;
        }

        public static long? NullableLong(object value)
        {
            return NullableLong(value, null);
        }

        public static long? NullableLong(object value, long? defaultValue)
        {
            if (IsNull(value))
            {
                return defaultValue;
            }

            try
            {
                // Values outside the Int64 range, such as a decimal larger than long.MaxValue,
                // throw OverflowException and yield the default.
                return Convert.ToInt64(value);
            }
            catch (Exception exp)
            {
            }
            return defaultValue;
        }

        public static decimal Decimal(object value)
        {
            return SafeValue.Decimal(value, DefaultDecimal);
        }

        public static decimal Decimal(object value, decimal defaultValue)
        {
            decimal? retValue = SafeValue.NullableDecimal(value);
            if (retValue == null)
            {
                return defaultValue;
            }

            return retValue.Value;
        }

        public static decimal? NullableDecimal(object value)
        {
            return NullableDecimal(value, null);
        }

        public static decimal? NullableDecimal(object value, decimal? defaultValue)
        {
            if (IsNull(value))
            {
                return defaultValue;
            }

            try
            {
                // Convert.ToDecimal throws OverflowException for a double that is NaN, infinite or
                // beyond about 7.9e28, and each of those returns the default.
                return Convert.ToDecimal(value);
            }
            catch (Exception exp)
            {
            }
            return defaultValue;
        }

        public static float Float(object value)
        {
            return SafeValue.Float(value, DefaultFloat);
        }

        public static float Float(object value, float defaultValue)
        {
            float? retValue = SafeValue.NullableFloat(value);
            if (retValue == null)
            {
                return defaultValue;
            }

            return retValue.Value;
        }

        public static float? NullableFloat(object value)
        {
            return NullableFloat(value, null);
        }

        public static float? NullableFloat(object value, float? defaultValue)
        {
            if (IsNull(value))
            {
                return defaultValue;
            }

            try
            {
                // Unlike the integer conversions, narrowing an oversized double does not throw
                // here: 1e40 becomes positive infinity rather than the default.
                return Convert.ToSingle(value);
            }
            catch (Exception exp)
            {
            }
            return defaultValue;
        }

        public static double Double(object value)
        {
            return SafeValue.Double(value, DefaultDouble);
        }

        public static double Double(object value, double defaultValue)
        {
            double? retValue = SafeValue.NullableDouble(value);
            if (retValue == null)
            {
                return defaultValue;
            }

            return retValue.Value;
        }

        public static double? NullableDouble(object value)
        {
            return NullableDouble(value, null);
        }

        public static double? NullableDouble(object value, double? defaultValue)
        {
            if (IsNull(value))
            {
                return defaultValue;
            }

            try
            {
                // Numeric types and culture-formatted numeric text convert; a DateTime or
                // non-numeric text throws and yields the default.
                return Convert.ToDouble(value);
            }
            catch (Exception exp)
            {
            }
            return defaultValue;
        }

        #endregion Number Type Functions

        #region GUID Functions

        public static Guid Guid(object value)
        {
            return SafeValue.Guid(value, DefaultGuid);
        }

        public static Guid Guid(object value, Guid defaultValue)
        {
            Guid? retValue = SafeValue.NullableGuid(value);
            if (retValue == null)
            {
                return defaultValue;
            }

            return retValue.Value;
        }

        public static Guid? NullableGuid(object value)
        {
            return NullableGuid(value, null);
        }

        public static Guid? NullableGuid(object value, Guid? defaultValue)
        {
            if (IsNull(value))
            {
                return defaultValue;
            }

            // Only a boxed Guid or a string is recognised; any other input, a byte array included,
            // falls through to the default.
            if (value is Guid)
            {
                return (Guid)value;
            }
            else if (value is string)
            {
                try
                {
                    // The constructor accepts the 32-digit forms with or without hyphens, braces
                    // or parentheses; other text throws FormatException and yields the default.
                    return new Guid((string)value);
                }
                catch (Exception exp)
                {
                }
            }

            return defaultValue;
        }

        #endregion GUID Functions

        #region URI Functions

        public static Uri Uri(object value)
        {
            return SafeValue.Uri(value, DefaultUri);
        }

        public static Uri Uri(object value, Uri defaultValue)
        {
            Uri retValue = SafeValue.NullableUri(value);
            return retValue ?? defaultValue;
        }

        public static Uri NullableUri(object value)
        {
            return NullableUri(value, null);
        }

        public static Uri NullableUri(object value, Uri defaultValue)
        {
            if (IsNull(value))
            {
                return defaultValue;
            }

            if (value is Uri)
            {
                return (Uri)value;
            }
            else if (value is string)
            {
                try
                {
                    // new Uri(string) only builds absolute URIs, so relative text such as
                    // "page.html" throws UriFormatException and returns the default.
                    return new Uri((string)value);
                }
                catch (Exception exp)
                {
                }
            }

            return defaultValue;
        }

        #endregion URI Functions

        #region Version Functions

        public static Version Version(object value)
        {
            return SafeValue.Version(value, DefaultVersion);
        }

        public static Version Version(object value, Version defaultValue)
        {
            Version retValue = SafeValue.NullableVersion(value);
            return retValue ?? defaultValue;
        }

        public static Version NullableVersion(object value)
        {
            return NullableVersion(value, null);
        }

        public static Version NullableVersion(object value, Version defaultValue)
        {
            if (IsNull(value))
            {
                return defaultValue;
            }

            if (value is Version)
            {
                return (Version)value;
            }
            else if (value is string)
            {
                try
                {
                    return new Version((string)value);
                }
                catch (Exception exp)
                {
                }
            }

            return defaultValue;
        }

        #endregion Version Functions

        #region Type Functions

        public static Type Type(object value)
        {
            return SafeValue.Type(value, DefaultType);
        }

        public static Type Type(object value, Type defaultValue)
        {
            Type retValue = SafeValue.NullableType(value);
            return retValue ?? defaultValue;
        }

        public static Type NullableType(object value)
        {
            return NullableType(value, null);
        }

        public static Type NullableType(object value, Type defaultValue)
        {
            if (IsNull(value))
            {
                return defaultValue;
            }

            if (value is Type)
            {
                return (Type)value;
            }
            else if (value is string)
            {
                try
                {
                    // First attempt: with throwOnError and ignoreCase both true, Type.GetType
                    // resolves assembly-qualified names and names found in the calling assembly or
                    // the core library; failure throws and moves on to the next attempt.
                    return System.Type.GetType((string)value, true, true);
                }
                catch (Exception exp)
                {
                }

                // Second attempt: the same text is treated as an assembly reference; it is parsed
                // whole as an AssemblyName, so a namespace-qualified type name only finds an
                // assembly named exactly like it, and the shorter name before the last dot is
                // tried only when the whole text is rejected as an assembly name.
                Assembly assembly = SafeValue.Assembly(value);
                // DefaultAssembly is null, so this skips the lookup when no assembly was loaded.
                if (!SafeValue.ReferenceEquals(assembly, DefaultAssembly))
                {
                    try
                    {
                        return assembly.GetType((string)value, true, true);
                    }
                    catch (Exception exp)
                    {
                    }
                }

                try
                {
                    // Last attempt: the name is looked up in the process entry assembly; any
                    // exception there leaves the caller's default.
                    return System.Reflection.Assembly.GetEntryAssembly().GetType((string)value, true, true);
                }
                catch (Exception exp)
                {
                }
            }

            return defaultValue;
        }

        #endregion Type Functions

        #region AssemblyName Functions

        public static AssemblyName AssemblyName(object value)
        {
            return SafeValue.AssemblyName(value, DefaultAssemblyName);
        }

        public static AssemblyName AssemblyName(object value, AssemblyName defaultValue)
        {
            AssemblyName retValue = SafeValue.NullableAssemblyName(value);
            return retValue ?? defaultValue;
        }

        public static AssemblyName NullableAssemblyName(object value)
        {
            return NullableAssemblyName(value, null);
        }

        public static AssemblyName NullableAssemblyName(object value, AssemblyName defaultValue)
        {
            if (IsNull(value))
            {
                return defaultValue;
            }

            if (value is AssemblyName)
            {
                return (AssemblyName)value;
            }
            else if (value is string)
            {
                try
                {
                    // The whole string is first parsed as an assembly display name; a successful
                    // parse does not check that such an assembly exists.
                    return new AssemblyName((string)value);
                }
                catch (Exception exp)
                {
                }

                try
                {
                    // If the whole text is rejected, the part before the last dot is tried, e.g.
                    // "Lib.Core.Widget" becomes "Lib.Core"; text with no dot makes LastIndexOf
                    // return -1, Substring throws, and the default is returned.
                    string assemblyName = ((string)value).Substring(0, ((string)value).LastIndexOf('.'));
                    return new AssemblyName(assemblyName);
                }
                catch (Exception exp)
                {
                }
            }
            else if (value is Assembly)
            {
                // An Assembly is reduced to its FullName and sent back through the string branch,
                // so the result is parsed from that display name.
                return NullableAssemblyName(((Assembly)value).FullName, defaultValue);
            }

            return defaultValue;
        }

        #endregion AssemblyName Functions

        #region Assembly Functions

        public static Assembly Assembly(object value)
        {
            return SafeValue.Assembly(value, DefaultAssembly);
        }

        public static Assembly Assembly(object value, Assembly defaultValue)
        {
            Assembly retValue = SafeValue.NullableAssembly(value);
            return retValue ?? defaultValue;
        }

        public static Assembly NullableAssembly(object value)
        {
            return NullableAssembly(value, null);
        }

        public static Assembly NullableAssembly(object value, Assembly defaultValue)
        {
            if (IsNull(value))
            {
                return defaultValue;
            }

            if (value is Assembly)
            {
                return (Assembly)value;
            }
            else if (value is string)
            {
                try
                {
                    // A string is loaded in two steps: turn it into an AssemblyName, then recurse
                    // with that name so the AssemblyName branch calls Assembly.Load; text that
                    // cannot become a name skips the load and returns the default.
                    AssemblyName assemblyName = SafeValue.AssemblyName(value);
                    if (!SafeValue.ReferenceEquals(assemblyName, DefaultAssemblyName))
                    {
                        return NullableAssembly(assemblyName, defaultValue);
                    }
                }
                catch (Exception exp)
                {
                }
            }
            else if (value is AssemblyName)
            {
                try
                {
                    // Assembly.Load throws when the assembly cannot be found or loaded, and that
                    // failure also becomes the default.
                    return System.Reflection.Assembly.Load((AssemblyName)value);
                }
                catch (Exception exp)
                {
                }

            }

            return defaultValue;
        }

        #endregion Assembly Functions

        #region Enum Functions

        public static T Enum<T>(object value)
        {
            return Enum<T>(value, default(T));
        }

        public static T Enum<T>(object value, T defaultValue)
        {


            try
            {
                // There is no IsNull check: null and DBNull reach Enum.ToObject, which throws, so
                // they end at defaultValue. Strings are parsed ignoring case as names,
                // comma-joined flag names or numeric text; other values go to Enum.ToObject, which
                // accepts integral values that no member defines, e.g. 99 yields an undefined T
                // rather than the default.
                return (T)(value is string ? System.Enum.Parse(typeof(T), (string)value, true) : System.Enum.ToObject(typeof(T), value));
            }
            catch (Exception exp)
            {
            }
            return defaultValue;
        }

        /// <summary>
        /// An int argument binds here rather than to the object overload, skipping the string test;
        /// an undefined number still comes back as an undefined T.
        /// </summary>
        public static T Enum<T>(int value) where T : struct
        {
            return Enum<T>(value, default(T));
        }

        public static T Enum<T>(int value, T defaultValue) where T : struct
        {
            try
            {
                return (T)System.Enum.ToObject(typeof(T), value);
            }
            catch (Exception exp)
            {
            }
            return defaultValue;
        }

        public static T Enum<T>(string value) where T : struct
        {
            return Enum<T>(value, default(T));
        }

        public static T Enum<T>(string value, T defaultValue) where T : struct
        {
            try
            {
                // A null string or a name missing from T makes Enum.Parse throw, which returns
                // defaultValue.
                return (T)System.Enum.Parse(typeof(T), value, true);
            }
            catch (Exception exp)
            {
            }
            return defaultValue;
        }

        /// <summary>
        /// For an enum type known only at runtime; the result is boxed and the default is null, so
        /// callers must check for null before unboxing.
        /// </summary>
        public static Object Enum(object value, Type enumType)
        {
            return Enum(value, null, enumType);
        }

        public static Object Enum(object value, object defaultValue, Type enumType)
        {
            try
            {
                // Same parsing rules as Enum<T>(object, T); a null enumType or a type that is not
                // an enum makes Parse or ToObject throw and returns defaultValue.
                return value is string ? System.Enum.Parse(enumType, (string)value, true) : System.Enum.ToObject(enumType, value);
            }
            catch (Exception exp)
            {

            }

            return defaultValue;
        }

        #endregion Enum Functions

        #region General Functions

        
        /// <summary>
        /// Converts the value to the Type convertToType (limited to simple Types)
        /// </summary>
        /// <param name="value">Source Data to convert</param>
        /// <param name="convertToType">Type to convert to</param>
        /// <returns>Converted type if null or unable to convert returned source type.</returns>
        public static object Generic(object value, Type convertToType)
        {
            // A value-type target gets a zero default built by Activator.CreateInstance, e.g. 0
            // for int or false for bool, while reference types, nullable types and a null type get
            // null; the dispatcher below unboxes this default, and a null default would make the
            // non-nullable value-type casts throw.
            return SafeValue.Generic(value, convertToType != null && convertToType.IsValueType ? Activator.CreateInstance(convertToType) : null, convertToType);
        }

        /// <summary>
        /// Converts the value to the Type convertToType (limited to simple Types)
        /// </summary>
        /// <param name="value">Source Data to convert</param>
        /// <param name="defaultValue">Value used when unable to convert to type requested</param>
        /// <param name="convertToType">Type to convert to</param>
        /// <returns>Converted type if null or unable to convert returned source type.</returns>
        public static object Generic(object value, object defaultValue, Type convertToType)
        {
            if (IsNull(value))
            {
                // A missing value returns null here, not defaultValue, unlike Generic<T>.
                return null;
            }

            if (IsNull(convertToType))
            {
                // With no target type the value is passed through unconverted.
                return value;
            }

            Type valueType = value.GetType();
            // value.GetType() never reports Nullable<T>, because boxing unwraps it, so a target
            // such as int? never takes this shortcut and goes on to the converter and dispatch
            // steps.
            if (valueType == convertToType)
            {
                return value;
            }

            if (valueType == typeof(string))
            {
                // For string input the target type's own converter is fetched instead of the
                // string converter, and it is then asked whether it can produce its own type from
                // the text.
                valueType = convertToType;
            }

            try
            {
                // A converter that declines falls through, and one that throws while converting is
                // swallowed, so the typed branches below still get a chance.
                TypeConverter typeConverter = TypeDescriptor.GetConverter(valueType);
                if (typeConverter.CanConvertTo(convertToType))
                {
                    return typeConverter.ConvertTo(value, convertToType);
                }
            }
            catch (Exception exp)
            {
            }

            // Enums are handled before the fixed list of types because any enum type goes through
            // the runtime Enum path.
            if (convertToType.IsEnum)
            {
                return SafeValue.Enum(value, defaultValue, convertToType);
            }

            // Each branch below unboxes defaultValue to the exact target type, so it must be a
            // value of that very type, or null for reference and nullable targets; a boxed long
            // passed for an int target throws InvalidCastException, and nothing here catches it.
            if (convertToType == typeof(string))
            {
                return SafeValue.String(value, (string)defaultValue);
            }
            if (convertToType == typeof(int))
            {
                return SafeValue.Integer(value, (int)defaultValue);
            }
            // Plain and nullable targets are paired: int goes through Integer and falls back to
            // defaultValue, while int? goes through NullableInteger and may return null.
            if (convertToType == typeof(int?))
            {
                return SafeValue.NullableInteger(value, (int?)defaultValue);
            }
            if (convertToType == typeof(long))
            {
                return SafeValue.Long(value, (long)defaultValue);
            }
            if (convertToType == typeof(long?))
            {
                return SafeValue.NullableLong(value, (long?)defaultValue);
            }
            if (convertToType == typeof(short))
            {
                return SafeValue.Short(value, (short)defaultValue);
            }
            if (convertToType == typeof(short?))
            {
                return SafeValue.NullableShort(value, (short?)defaultValue);
            }
            if (convertToType == typeof(decimal))
            {
                return SafeValue.Decimal(value, (decimal)defaultValue);
            }
            if (convertToType == typeof(decimal?))
            {
                return SafeValue.NullableDecimal(value, (decimal?)defaultValue);
            }
            if (convertToType == typeof(float))
            {
                return SafeValue.Float(value, (float)defaultValue);
            }
            if (convertToType == typeof(float?))
            {
                return SafeValue.NullableFloat(value, (float?)defaultValue);
            }
            if (convertToType == typeof(double))
            {
                return SafeValue.Double(value, (double)defaultValue);
            }
            if (convertToType == typeof(double?))
            {
                return SafeValue.NullableDouble(value, (double?)defaultValue);
            }
            if (convertToType == typeof(bool))
            {
                return SafeValue.Bool(value, (bool)defaultValue);
            }
            if (convertToType == typeof(bool?))
            {
                return SafeValue.NullableBool(value, (bool?)defaultValue);
            }
            if (convertToType == typeof(Guid))
            {
                return SafeValue.Guid(value, (Guid)defaultValue);
            }

            if (convertToType == typeof(Guid?))
            {
                return SafeValue.NullableGuid(value, (Guid?)defaultValue);
            }

            if (convertToType == typeof(System.DateTime))
            {
                return SafeValue.DateTime(value, (System.DateTime)defaultValue);
            }

            if (convertToType == typeof(System.DateTime?))
            {
                return SafeValue.NullableDateTime(value, (System.DateTime?)defaultValue);
            }

            if (convertToType == typeof(System.TimeSpan))
            {
                return SafeValue.TimeSpan(value, (System.TimeSpan)defaultValue);
            }

            if (convertToType == typeof(System.TimeSpan?))
            {
                return SafeValue.NullableTimeSpan(value, (System.TimeSpan?)defaultValue);
            }

            // Uri, Version and Type are reference types, so a null default casts without error and
            // a failed conversion returns null.
            if (convertToType == typeof(Uri))
            {
                return SafeValue.Uri(value, (Uri)defaultValue);
            }

            if (convertToType == typeof(Version))
            {
                return SafeValue.Version(value, (Version)defaultValue);
            }

            if (convertToType == typeof(Type))
            {
                return SafeValue.Type(value, (Type)defaultValue);
            }

            // Targets with no branch, such as AssemblyName, Assembly or any other class, end here
            // with defaultValue once the converter step has not returned.
            return defaultValue;
        }

        /// <summary>
        /// Converts the value to the Type of T (limited to simple Types)
        /// </summary>
        /// <param name="value">Source Data to convert</param>
        /// <returns>Converted type if null or unable to convert returned default(T) where (T) is the specified type.</returns>
        public static T Generic<T>(object value)
        {
            // default(T) is null for reference and nullable types and zero or false for other
            // value types, so this overload needs no Activator step.
            return SafeValue.Generic<T>(value, default(T));
        }

        /// <summary>
        /// Converts the value to the Type of T (limited to simple Types)
        /// </summary>
        /// <param name="value">Source Data to convert</param>
        /// <param name="defaultValue">Value used when unable to convert to type requested</param>
        /// <returns>Converted type if null or unable to convert returned defaultValue where (T) is the specified type.</returns>
        public static T Generic<T>(object value, T defaultValue)
        {
            if (IsNull(value))
            {
                // Unlike the non-generic Generic, a missing value returns defaultValue rather than
                // null.
                return defaultValue;
            }

            Type valueType = value.GetType();
            Type convertToType = typeof(T);

            if (valueType == convertToType)
            {
                // The unboxing cannot fail here because the runtime types are equal; a nullable T
                // never matches, for the same boxing reason as in the non-generic method.
                return (T)value;
            }

            if (valueType == typeof(string))
            {
                // For string input, the converter of T itself is fetched, as in the non-generic
                // method.
                valueType = convertToType;
            }

            // InvalidOperationException and every other exception from the converter are both
            // swallowed, so a converter that throws falls through to the typed branches.
            try
            {
                TypeConverter typeConverter = TypeDescriptor.GetConverter(valueType);
                if (typeConverter.CanConvertTo(convertToType))
                {
                    return (T)typeConverter.ConvertTo(value, convertToType);
                }
            }
            catch (InvalidOperationException exp)
            {
                // Possible exception and use case.
            }
            catch (Exception exp)
            {
            }

            if (typeof(T).IsEnum)
            {
                // value is typed object, so this binds to the unconstrained object overload; the
                // int and string overloads require T to be a struct.
                return SafeValue.Enum<T>(value, defaultValue);
            }

            if (typeof(T) == typeof(string))
            {
                // The detour through object is needed because C# cannot convert directly between T
                // and a concrete type; since typeof(T) has just been matched, both the unboxing of
                // the result and the cast of defaultValue succeed.
                return (T)((object)SafeValue.String(value, (string)((object)defaultValue)));
            }
            if (typeof(T) == typeof(int))
            {
                // With T fixed as int, defaultValue is always an int, so unlike the non-generic
                // form these casts cannot fail on the default; Generic<int>("abc") therefore
                // returns 0 from default(T), not DefaultInteger.
                return (T)((object)SafeValue.Integer(value, (int)((object)defaultValue)));
            }
            if (typeof(T) == typeof(int?))
            {
                return (T)((object)SafeValue.NullableInteger(value, (int?)((object)defaultValue)));
            }
            if (typeof(T) == typeof(long))
            {
                return (T)((object)SafeValue.Long(value, (long)((object)defaultValue)));
            }
            if (typeof(T) == typeof(long?))
            {
                return (T)((object)SafeValue.NullableLong(value, (long?)((object)defaultValue)));
            }
            if (typeof(T) == typeof(short))
            {
                return (T)((object)SafeValue.Short(value, (short)((object)defaultValue)));
            }
            if (typeof(T) == typeof(short?))
            {
                return (T)((object)SafeValue.NullableShort(value, (short?)((object)defaultValue)));
            }
            if (typeof(T) == typeof(decimal))
            {
                return (T)((object)SafeValue.Decimal(value, (decimal)((object)defaultValue)));
            }
            if (typeof(T) == typeof(decimal?))
            {
                return (T)((object)SafeValue.NullableDecimal(value, (decimal?)((object)defaultValue)));
            }
            if (typeof(T) == typeof(float))
            {
                return (T)((object)SafeValue.Float(value, (float)((object)defaultValue)));
            }
            if (typeof(T) == typeof(float?))
            {
                return (T)((object)SafeValue.NullableFloat(value, (float?)((object)defaultValue)));
            }
            if (typeof(T) == typeof(double))
            {
                return (T)((object)SafeValue.Double(value, (double)((object)defaultValue)));
            }
            if (typeof(T) == typeof(double?))
            {
                return (T)((object)SafeValue.NullableDouble(value, (double?)((object)defaultValue)));
            }
            if (typeof(T) == typeof(bool))
            {
                return (T)((object)SafeValue.Bool(value, (bool)((object)defaultValue)));
            }
            if (typeof(T) == typeof(bool?))
            {
                return (T)((object)SafeValue.NullableBool(value, (bool?)((object)defaultValue)));
            }
            if (typeof(T) == typeof(Guid))
            {
                return (T)((object)SafeValue.Guid(value, (Guid)((object)defaultValue)));
            }

            if (typeof(T) == typeof(Guid?))
            {
                return (T)((object)SafeValue.NullableGuid(value, (Guid?)((object)defaultValue)));
            }

            if (typeof(T) == typeof(System.DateTime))
            {
                return (T)((object)SafeValue.DateTime(value, (System.DateTime)((object)defaultValue)));
            }

            if (typeof(T) == typeof(System.DateTime?))
            {
                return (T)((object)SafeValue.NullableDateTime(value, (System.DateTime?)((object)defaultValue)));
            }

            if (typeof(T) == typeof(System.TimeSpan))
            {
                return (T)((object)SafeValue.TimeSpan(value, (System.TimeSpan)((object)defaultValue)));
            }

            if (typeof(T) == typeof(System.TimeSpan?))
            {
                return (T)((object)SafeValue.NullableTimeSpan(value, (System.TimeSpan?)((object)defaultValue)));
            }

            if (typeof(T) == typeof(Uri))
            {
                return (T)((object)SafeValue.Uri(value, (Uri)((object)defaultValue)));
            }

            if (typeof(T) == typeof(Version))
            {
                return (T)((object)SafeValue.Version(value, (Version)((object)defaultValue)));
            }

            if (typeof(T) == typeof(Type))
            {
                return (T)((object)SafeValue.Type(value, (Type)((object)defaultValue)));
            }

            // Any other T, including AssemblyName, Assembly and arbitrary classes, returns
            // defaultValue when the converter step produced nothing.
            return defaultValue;
        }

        #endregion General Functions
    }
}
