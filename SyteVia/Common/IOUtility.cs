using System.IO;
using SyteVia.ClientUpdater.Library;

namespace SyteVia.Common
{
    /// <summary>
    /// File and folder helpers.
    /// </summary>
    public static class IOUtility
    {
        /// <summary>
        /// Deletes a file when it exists.
        /// </summary>
        public static void FileDelete(string path)
        {
            if (File.Exists(path))
            {
                // The attributes are reset first because File.Delete fails on a read-only file. A
                // missing file does nothing.
                File.SetAttributes(path, FileAttributes.Normal);
                File.Delete(path);
            }
        }

        /// <summary>
        /// Opens an existing file locked against other writers.
        /// </summary>
        /// <param name="path">The file.</param>
        /// <param name="write">Whether the stream is opened for writing too.</param>
        public static FileStream FileGetStreamLocked(string path, bool write)
        {
            // The file must already exist. With FileShare.None, any other open of the file, for
            // reading as well, fails until this stream is disposed.
            return new FileStream(path, FileMode.Open, write ? FileAccess.ReadWrite : FileAccess.Read, FileShare.None);
        }

        /// <summary>
        /// Opens a file in the given mode for writing, locked against others.
        /// </summary>
        public static FileStream FileGetStreamLocked(string path, FileMode mode)
        {
            return new FileStream(path, mode, FileAccess.ReadWrite, FileShare.None);
        }

        /// <summary>
        /// Releases a stream opened by <see cref="FileGetStreamLocked(string, bool)"/>.
        /// </summary>
        public static void FileUnLock(FileStream stream)
        {
            // Only flushes. The caller still owns the stream and must dispose it to release the
            // lock.
            stream.Flush();
        }

        /// <summary>
        /// Clears read-only, hidden and system attributes of a file.
        /// </summary>
        public static void FileEnsureNormalAttributes(string path)
        {
            LaunchParms.ClearReadOnly(path);
        }

        /// <summary>
        /// Grants the Users group full control of a file.
        /// </summary>
        public static void FileSetAccessControl(string path)
        {
            LaunchParms.GrantUsersFullControlByPath(path);
        }

        /// <summary>
        /// Creates a folder (and its parents) when it does not exist.
        /// </summary>
        public static void CreateFolder(string path)
        {
            // CreateDirectory also creates missing parent folders. An existing folder is left as
            // it is.
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
        }
    }
}
