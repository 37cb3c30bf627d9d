/*
 * Turns loosely typed values, such as database cells, into typed values, using DBNull.Value to
 * mean "no usable value". Each supported type has two layers. A Nullable* method returns either
 * the converted value boxed as an object or DBNull.Value when SafeValue.IsNull reports null, when
 * conversion throws, or when the result is a value treated as empty. The typed overloads call it
 * and swap DBNull.Value for a caller-supplied or class-wide default. The SqlDateTime family
 * differs: it clamps dates into a fixed range instead of discarding out-of-range ones.
 */
using System;

namespace SyteVia.Common
{
    public static class DbSafeValue
    {
        public readonly static string DefaultString = string.Empty;
        /// <summary>
        /// Returned on failure by Integer(object). An input that really is -1 returns the same
        /// value, so the two cases cannot be told apart.
        /// </summary>
        public const int DefaultInteger = -1;
        public readonly static Guid DefaultGuid = System.Guid.Empty;
        public const long DefaultLong = -1;
        public const bool DefaultBoolean = false;
        public readonly static DateTime DefaultDateTime = System.DateTime.MinValue;

        public static String String(object value)
        {
            return String(value, DefaultString);
        }

        public static String String(object value, String defaultValue)
        {
            object rvalue = NullableString(value);
            if (rvalue == DBNull.Value)
                return defaultValue;

            return (String)rvalue;
        }

        /// <summary>
        /// An empty string is reported as DBNull.Value, so String(value, d) returns d for both ""
        /// and null input. Any exception from Convert.ToString is caught and also gives
        /// DBNull.Value.
        /// </summary>
        public static object NullableString(object value)
        {
            if (SafeValue.IsNull(value))
                return DBNull.Value;

            try
            {
                string returnValue = Convert.ToString(value);
                if (string.IsNullOrEmpty(returnValue))
                    return DBNull.Value;

                return returnValue;
            }
            catch (Exception)
            {
                return DBNull.Value;
            }
        }

        public static Guid Guid(object value)
        {
            return Guid(value, DefaultGuid);
        }

        public static Guid Guid(object value, Guid defaultValue)
        {
            object rvalue = NullableGuid(value);
            if (rvalue == DBNull.Value)
                return defaultValue;

            return (Guid)rvalue;
        }

        /// <summary>
        /// Values that are neither a Guid nor a string are parsed from their ToString() text, so a
        /// malformed value yields DBNull.Value. A parsed or supplied Guid.Empty is also treated as
        /// missing.
        /// </summary>
        public static object NullableGuid(object value)
        {
            if (SafeValue.IsNull(value))
                return DBNull.Value;

            try
            {
                Guid returnValue;
                if (value is Guid)
                    returnValue = (Guid)value;
                else if (value is string)
                    returnValue = new Guid((string)value);
                else
                    returnValue = new Guid(value.ToString());

                if (returnValue == System.Guid.Empty)
                    return DBNull.Value;

                return returnValue;
            }
            catch (Exception)
            {
                return DBNull.Value;
            }
        }

        public static int Integer(object value)
        {
            return Integer(value, DefaultInteger);
        }

        public static int Integer(object value, int defaultValue)
        {
            object rvalue = NullableInteger(value);
            if (rvalue == DBNull.Value)
                return defaultValue;

            return (int)rvalue;
        }

        /// <summary>
        /// A string must parse exactly as an integer; for example "2.5" throws and yields
        /// DBNull.Value. Other types go through Convert.ToInt32, which rounds, so 2.5 becomes 2.
        /// Overflow throws and also ends in DBNull.Value.
        /// </summary>
        public static object NullableInteger(object value)
        {
            if (SafeValue.IsNull(value))
                return DBNull.Value;

            try
            {
                int returnValue;
                if (value is int)
                    returnValue = (int)value;
                else if (value is string)
                    returnValue = int.Parse((string)value);
                else
                    returnValue = Convert.ToInt32(value);

                return returnValue;
            }
            catch (Exception)
            {
                return DBNull.Value;
            }
        }

        public static long Long(object value)
        {
            return Long(value, DefaultLong);
        }

        public static long Long(object value, long defaultValue)
        {
            object rvalue = NullableLong(value);
            if (rvalue == DBNull.Value)
                return defaultValue;

            return (long)rvalue;
        }

        /// <summary>
        /// Takes the same path as NullableInteger but with 64-bit conversions, so text such as
        /// "3000000000" succeeds here where it fails in NullableInteger.
        /// </summary>
        public static object NullableLong(object value)
        {
            if (SafeValue.IsNull(value))
                return DBNull.Value;

            try
            {
                long returnValue;
                if (value is long)
                    returnValue = (long)value;
                else if (value is string)
                    returnValue = long.Parse((string)value);
                else
                    returnValue = Convert.ToInt64(value);

                return returnValue;
            }
            catch (Exception)
            {
                return DBNull.Value;
            }
        }

        public static bool Boolean(object value)
        {
            return Boolean(value, DefaultBoolean);
        }

        public static bool Boolean(object value, bool defaultValue)
        {
            object rvalue = NullableBoolean(value);
            if (rvalue == DBNull.Value)
                return defaultValue;

            return (bool)rvalue;
        }

        /// <summary>
        /// Strings go through bool.Parse, which accepts only "true" or "false" in any letter case,
        /// so "1" or "yes" yields DBNull.Value. Numbers go through Convert.ToBoolean, where any
        /// nonzero value is true.
        /// </summary>
        public static object NullableBoolean(object value)
        {
            if (SafeValue.IsNull(value))
                return DBNull.Value;

            try
            {
                bool returnValue;
                if (value is bool)
                    returnValue = (bool)value;
                else if (value is string)
                    returnValue = bool.Parse((string)value);
                else
                    returnValue = Convert.ToBoolean(value);

                return returnValue;
            }
            catch (Exception)
            {
                return DBNull.Value;
            }
        }

        public static DateTime DateTime(object value)
        {
            return DateTime(value, DefaultDateTime);
        }

        public static DateTime DateTime(object value, DateTime defaultValue)
        {
            object rvalue = NullableDateTime(value);

            if (rvalue == DBNull.Value)
                return defaultValue;

            return (DateTime)rvalue;
        }

        /// <summary>
        /// Four boundary dates count as "no date": DateTime.MinValue, DateTime.MaxValue,
        /// SqlDateMinValue and SqlDateMaxValue. An input of exactly 1753-01-01 therefore comes back
        /// as DBNull.Value, and DateTime(value, d) returns d.
        /// </summary>
        public static object NullableDateTime(object value)
        {
            if (SafeValue.IsNull(value))
                return DBNull.Value;

            try
            {
                DateTime returnValue = Convert.ToDateTime(value);
                if (returnValue == System.DateTime.MinValue ||
                    returnValue == System.DateTime.MaxValue ||
                    returnValue == SqlDateMinValue ||
                    returnValue == SqlDateMaxValue)
                    return DBNull.Value;

                return returnValue;
            }
            catch (Exception)
            {
                return DBNull.Value;
            }
        }

        /// <summary>
        /// This is also the compare and clamp point for the SQL date methods. Any time later on
        /// 9999-01-01 counts as out of range.
        /// </summary>
        readonly static DateTime _SqlDateMaxValue = new DateTime(9999, 01, 01);
        public static DateTime SqlDateMaxValue
        {
            get
            {
                return _SqlDateMaxValue;
            }
        }

        readonly static DateTime _SqlDateMinValue = new DateTime(1753, 01, 01);
        public static DateTime SqlDateMinValue
        {
            get
            {
                return _SqlDateMinValue;
            }
        }

        /// <summary>
        /// Static initializers run in declaration order. This line works only because
        /// _SqlDateMinValue above is already set. If it were moved above that field, it would read
        /// default(DateTime).
        /// </summary>
        public readonly static DateTime DefaultSqlDateTime = SqlDateMinValue;

        public static DateTime SqlDateTime(object value)
        {
            return SqlDateTime(value, DefaultSqlDateTime);
        }

        /// <summary>
        /// The supplied default is clamped too, so passing DateTime.MinValue returns 1753-01-01.
        /// </summary>
        public static DateTime SqlDateTime(object value, DateTime defaultValue)
        {
            object returnValue = NullableSqlDateTime(value);

            if (returnValue == DBNull.Value)
                return EnsureValidSqlDateTime(defaultValue);

            return EnsureValidSqlDateTime((DateTime)returnValue);
        }

        /// <summary>
        /// Unlike NullableDateTime, this method does not treat boundary dates as missing. It clamps
        /// them instead; for example 0001-01-01 becomes 1753-01-01 and 9999-12-31 becomes
        /// 9999-01-01. Only null input or a failed conversion gives DBNull.Value.
        /// </summary>
        public static object NullableSqlDateTime(object value)
        {
            if (SafeValue.IsNull(value))
                return DBNull.Value;

            try
            {
                DateTime returnValue = Convert.ToDateTime(value);
                return EnsureValidSqlDateTime(returnValue);
            }
            catch (Exception)
            {
                return DBNull.Value;
            }
        }

        /// <summary>
        /// Keeps a date inside [SqlDateMinValue, SqlDateMaxValue] by replacing it with the nearer
        /// bound. Dates already inside the range are returned unchanged.
        /// </summary>
        public static DateTime EnsureValidSqlDateTime(DateTime value)
        {
            if (value < SqlDateMinValue)
                return SqlDateMinValue;

            if (value > SqlDateMaxValue)
                return SqlDateMaxValue;

            return value;
        }
    }
}
