using System;
using System.Runtime.InteropServices;

namespace SyteVia.Common.Windows.SystemLayer
{
    /// <summary>
    /// The Windows structures and values passed to <see cref="NativeMethods"/>.
    /// </summary>
    public static class NativeTypes
    {
        #region Structures

        /// <summary>
        /// A point (POINT).
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct Point
        {
            public int x;
            public int y;
        }

        /// <summary>
        /// A rectangle (RECT).
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct Rect
        {
            public int left;
            public int top;
            public int right;
            public int bottom;
        }

        /// <summary>
        /// The show state and positions of a window (WINDOWPLACEMENT).
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct WindowPlacement
        {
            public int length;
            public int flags;
            public int showCmd;
            public Point ptMinPosition;
            public Point ptMaxPosition;
            public Rect rcNormalPosition;
        }

        #endregion

        #region Folders

        /// <summary>
        /// Known folder IDs (KNOWNFOLDERID).
        /// </summary>
        public static class KnownFolder
        {
            /// <summary>
            /// The user's Downloads folder (FOLDERID_Downloads).
            /// </summary>
            public static readonly Guid Downloads = new Guid("374DE290-123F-4565-9164-39C4925E467B");
        }

        /// <summary>
        /// CSIDL folder values.
        /// </summary>
        public enum CSIDL_WINDOWS
        {
            /// <summary>The user's My Documents folder.</summary>
            CSIDL_PERSONAL = 0x0005
        }

        /// <summary>
        /// SHGetFolderPath flags.
        /// </summary>
        public enum SHGFP
        {
            /// <summary>The current path of the folder.</summary>
            SHGFP_TYPE_CURRENT = 0
        }

        #endregion
    }
}
