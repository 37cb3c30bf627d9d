using System;

namespace SyteVia.Common.Windows.SystemLayer
{
    /// <summary>
    /// Windows device class GUIDs and control codes.
    /// </summary>
    public static class NativeConstants
    {
        #region Device classes

        /// <summary>
        /// The Printer device class.
        /// </summary>
        public static readonly Guid GUID_PRINTER_CLASS = new Guid("4D36E979-E325-11CE-BFC1-08002BE10318");

        /// <summary>
        /// The Other devices class (devices without a driver).
        /// </summary>
        public static readonly Guid GUID_OTHER_CLASS = new Guid("4D36E97E-E325-11CE-BFC1-08002BE10318");

        #endregion

        #region Control codes

        /// <summary>
        /// IOCTL_USBPRINT_GET_1284_ID: CTL_CODE(FILE_DEVICE_UNKNOWN, 13, METHOD_BUFFERED, FILE_ANY_ACCESS).
        /// </summary>
        public static uint IOCTL_USBPRINT_GET_1284_ID()
        {
            // CTL_CODE is (type << 16) | (access << 14) | (function << 2) | method.
            // FILE_ANY_ACCESS and METHOD_BUFFERED are 0, so the value is 0x220000 | 0x34 =
            // 0x220034.
            return (0x22u << 16) | (13u << 2);
        }

        #endregion
    }
}
