using System;
using System.Runtime.InteropServices;
using System.Text;

namespace SyteVia.Common.Windows.SystemLayer
{
    /// <summary>
    /// The Windows API functions the programs call (user32, cfgmgr32, kernel32, shell32).
    /// </summary>
    public static class NativeMethods
    {
        #region user32

        /// <summary>
        /// Finds a top-level window by its caption (FindWindow with no class name).
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "FindWindow", SetLastError = true)]
        public static extern IntPtr FindWindowByCaption(IntPtr zeroOnly, string windowName);

        /// <summary>
        /// Reads the show state and positions of a window.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool GetWindowPlacement(IntPtr hWnd, ref NativeTypes.WindowPlacement windowPlacement);

        /// <summary>
        /// Sets the show state and positions of a window.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool SetWindowPlacement(IntPtr hWnd, [In] ref NativeTypes.WindowPlacement windowPlacement);

        /// <summary>
        /// Brings a window to the foreground.
        /// </summary>
        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// Sends a message to a window.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);

        #endregion

        #region cfgmgr32

        /// <summary>
        /// Gets the device node of a device instance ID (the root node when the ID is null).
        /// </summary>
        [DllImport("cfgmgr32.dll", CharSet = CharSet.Unicode)]
        public static extern int CM_Locate_DevNode(ref IntPtr devInst, string deviceId, int flags);

        /// <summary>
        /// Enumerates the devices below a device node again.
        /// </summary>
        [DllImport("cfgmgr32.dll")]
        public static extern int CM_Reenumerate_DevNode(IntPtr devInst, int flags);

        #endregion

        #region kernel32

        /// <summary>
        /// Opens a file or device; returns -1 (INVALID_HANDLE_VALUE) on failure.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern int CreateFile(string fileName, int desiredAccess, int shareMode, IntPtr securityAttributes, int creationDisposition, int flagsAndAttributes, int templateFile);

        /// <summary>
        /// Sends a control code to a device.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool DeviceIoControl(int hDevice, uint ioControlCode, IntPtr inBuffer, uint inBufferSize, IntPtr outBuffer, uint outBufferSize, out int bytesReturned, int overlapped);

        /// <summary>
        /// Closes a handle that <see cref="CreateFile"/> opened.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool CloseHandle(int handle);

        #endregion

        #region shell32

        /// <summary>
        /// Gets the path of a known folder; the path is freed with Marshal.FreeCoTaskMem.
        /// </summary>
        [DllImport("shell32.dll")]
        public static extern int SHGetKnownFolderPath([MarshalAs(UnmanagedType.LPStruct)] Guid rfid, uint flags, IntPtr token, out IntPtr path);

        /// <summary>
        /// Gets the path of a CSIDL folder into a buffer of MAX_PATH characters.
        /// </summary>
        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        public static extern int SHGetFolderPath(IntPtr hwndOwner, int folder, IntPtr token, uint flags, StringBuilder path);

        #endregion
    }
}
