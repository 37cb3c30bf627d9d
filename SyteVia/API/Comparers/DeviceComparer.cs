using System;
using System.Collections;
using SyteVia.API.Types;

namespace SyteVia.API.Comparers
{
    /// <summary>
    /// Orders devices by description (case-insensitive).
    /// </summary>
    public class DeviceComparer : IComparer
    {
        /// <summary>
        /// Compares two devices by description.
        /// </summary>
        public int Compare(object x, object y)
        {
            // Both arguments must be Device instances, or the cast throws. A null description
            // sorts before any other.
            return string.Compare(((Device)x).Description, ((Device)y).Description, StringComparison.CurrentCultureIgnoreCase);
        }
    }
}
