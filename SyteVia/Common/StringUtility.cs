using System;
using System.Text;

namespace SyteVia.Common
{
    /// <summary>
    /// String helpers for values read from Windows APIs.
    /// </summary>
    public static class StringUtility
    {
        /// <summary>
        /// Returns the strings upper-cased (null entries stay null).
        /// </summary>
        public static string[] UpperCaseStringArray(string[] values)
        {
            string[] result = new string[values.Length];
            for (int i = 0; i < values.Length; i++)
                result[i] = values[i] == null ? null : values[i].ToUpper();
            return result;
        }

        /// <summary>
        /// Reads an ANSI string (REG_SZ) of <paramref name="length"/> bytes, up to its first NUL.
        /// </summary>
        public static string ByteArrayToString(byte[] buffer, int length)
        {
            // A length larger than the buffer is clamped to the buffer size and does not throw.
            string value = Encoding.Default.GetString(buffer, 0, Math.Min(length, buffer.Length));
            int end = value.IndexOf('\0');
            return end < 0 ? value : value.Substring(0, end);
        }

        /// <summary>
        /// Reads a list of NUL-separated ANSI strings (REG_MULTI_SZ) of <paramref name="length"/> bytes.
        /// </summary>
        public static string[] ByteArrayToStringArray(byte[] buffer, int length)
        {
            // RemoveEmptyEntries drops the closing double NUL and any empty strings in the list,
            // so a buffer of only NULs gives an empty array.
            return Encoding.Default.GetString(buffer, 0, Math.Min(length, buffer.Length)).Split(new[] { '\0' }, StringSplitOptions.RemoveEmptyEntries);
        }
    }
}
