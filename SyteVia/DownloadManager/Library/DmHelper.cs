/*
 * Manages the download manager's persisted queue: an XML list of FileDownloadEx entries kept in
 * the user's roaming application data folder, plus helpers that launch the client executable and
 * pick a default download folder. Each list operation that takes a path reads the whole list,
 * changes it in memory through the matching list overload, and writes it back, all while holding
 * updateLock. Reads try the last-seen format first and then the other one, while saves always
 * write the encrypted form, so a plain file becomes encrypted after its first save. After every
 * change the list is sorted by SortRank and then Sequence, and its Sequence values are renumbered
 * from 0.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Configuration;
using System.Xml.Serialization;
using SyteVia.Common;
using SyteVia.Common.Client;
using SyteVia.Common.Serialization;

namespace SyteVia.DownloadManager.Library
{
    public static class DmHelper
    {
        #region Locks

        /// <summary>
        /// Serializes every open, parse and write of the list file within this process; the public
        /// read and the private load both take it, which is allowed because C# locks are re-entrant
        /// for the same thread.
        /// </summary>
        private static object loadLock = new object();
        /// <summary>
        /// Held around each read-modify-save sequence and each in-memory list change, so two
        /// callers in this process cannot interleave a load and a save and lose each other's edits.
        /// It is always taken before loadLock, never the other way round.
        /// </summary>
        private static object updateLock = new object();
        private static object readerLock = new object();

        #endregion

        /// <summary>
        /// Records the format of the last successful load or save: false after a plain XML parse,
        /// true after an encrypted parse or any save. GetDownloadManagerFiles(path) uses it as the
        /// first format to try.
        /// </summary>
        private static bool lastFileEncrypted = false;

        /// <summary>
        /// Backing field for DownloadManagerListFile, filled on first access and reused after that.
        /// </summary>
        private static FileInfo DownloadManagerListFileInfo = null;
        /// <summary>
        /// Location of the shared list file, in the current user's roaming ApplicationData folder.
        /// Every overload that takes no path uses this location.
        /// </summary>
        public static FileInfo DownloadManagerListFile
        {
            get
            {
                if (DownloadManagerListFileInfo == null)
                {
                    DirectoryInfo appDataFolder = new DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData));
                    DownloadManagerListFileInfo = new FileInfo(Path.Combine(appDataFolder.FullName, "DownloadManagerFiles.xml"));
                }
                return DownloadManagerListFileInfo;
            }
        }

        /// <summary>
        /// Launches the client with an empty starter path, so no launch-parameter argument is
        /// quoted into the command line.
        /// </summary>
        public static Process StartDownloadManager()
        {
            // start without a launch parm file
            return StartDownloadManager(string.Empty);
        }

        /// <summary>
        /// Writes a temporary launch-parameter file naming one driver, then launches the client
        /// with that file's path as its argument.
        /// </summary>
        public static Process StartDownloadManager(Guid driverGuid)
        {
            // build launch parm file
            string starterFilePath = CreateDownloadManagerStarterFile(driverGuid);

            // start download manager
            return StartDownloadManager(starterFilePath);
        }

        /// <summary>
        /// Same as the single-GUID overload, except the starter file lists every GUID in the
        /// sequence.
        /// </summary>
        public static Process StartDownloadManager(IEnumerable<Guid> driverGuids)
        {
            // build launch parm file
            string starterFilePath = CreateDownloadManagerStarterFile(driverGuids);

            // start download manager
            return StartDownloadManager(starterFilePath);
        }

        /// <summary>
        /// Builds the client executable path from this application's own folder, adds the optional
        /// DownloadManagerRelativePath app setting when it is present, and starts the client with
        /// the starter file as its argument. It returns the started Process after a fixed
        /// two-second pause, so every caller blocks for at least that long.
        /// </summary>
        public static Process StartDownloadManager(string starterFilePath)
        {
            // get path to executable
            string exeFolder = Path.GetDirectoryName(Application.ExecutablePath);
            // SafeValue.String turns a missing setting into a value that the IsNullOrEmpty check
            // below can test, so an absent key leaves exeFolder unchanged.
            string relativeExePath = SafeValue.String(ConfigurationManager.AppSettings["DownloadManagerRelativePath"]);
            if (!string.IsNullOrEmpty(relativeExePath))
                exeFolder = Path.Combine(exeFolder, relativeExePath);

            string exePath = Path.Combine(exeFolder, "SyteVia.DownloadManager.Client.exe");

            ProcessStartInfo psi = new ProcessStartInfo(exePath);
            // With shell execution off, the executable is started directly rather than through the
            // shell's file associations.
            psi.UseShellExecute = false;

            if (!string.IsNullOrEmpty(starterFilePath))
            {
                starterFilePath = starterFilePath.Trim();

                // The path is wrapped in double quotes unless they are already there, so a temp
                // path that contains spaces still reaches the client as a single argument; for
                // example, C:\My Temp\a.ext becomes "C:\My Temp\a.ext".
                if (!starterFilePath.StartsWith("\""))
                    starterFilePath = "\"" + starterFilePath;
                if (!starterFilePath.EndsWith("\""))
                    starterFilePath += "\"";

                psi.Arguments = starterFilePath;
            }

            // Runs even when there is no starter file, so an empty or null Arguments can still
            // pick up the debug request text.
            psi.Arguments = ClientUtility.AppendDebugRequestedString(psi.Arguments);

            var process = new Process();
            process.StartInfo = psi;
            process.Start();

            // allow a moment for download manager to isolate data file
            System.Threading.Thread.Sleep(2000);

            return process;
        }

        /// <summary>
        /// Wraps the single GUID in a one-element array and uses the temp-file overload.
        /// </summary>
        public static string CreateDownloadManagerStarterFile(Guid driverGuid)
        {
            Guid[] driverGuids = new Guid[] { driverGuid };
            return CreateDownloadManagerStarterFile(driverGuids);
        }

        /// <summary>
        /// Picks a unique temp file name, deletes the zero-byte file that GetTempFileName creates,
        /// and swaps its extension for LaunchParms.FileExtension, so the launch parameters are
        /// saved under a name the client recognizes. It returns the path that was written.
        /// </summary>
        public static string CreateDownloadManagerStarterFile(IEnumerable<Guid> driverGuids)
        {
            // create temp file with dwnld ext
            string path = Path.Combine(Path.GetTempPath(), Path.GetTempFileName());
            // A failed delete is ignored, because the parameters are written under the
            // new-extension name in any case.
            try { IOUtility.FileDelete(path); }
            catch { }
            path = Path.ChangeExtension(path, string.Format(".{0}", LaunchParms.FileExtension));

            return CreateDownloadManagerStarterFile(driverGuids, path);
        }

        /// <summary>
        /// Serializes the GUIDs through LaunchParms at the given path and returns that same path,
        /// ready to pass to StartDownloadManager(string).
        /// </summary>
        public static string CreateDownloadManagerStarterFile(IEnumerable<Guid> driverGuids, string path)
        {
            LaunchParms parms = new LaunchParms(driverGuids);
            parms.Save(path);

            // return file path
            return path;
        }

        #region File List Methods

        /// <summary>
        /// Reads the default list file, trying first the format of the last successful load or
        /// save.
        /// </summary>
        public static List<FileDownloadEx> GetDownloadManagerFiles()
        {
            return GetDownloadManagerFiles(DownloadManagerListFile.FullName);
        }

        public static List<FileDownloadEx> GetDownloadManagerFiles(string path)
        {
            return GetDownloadManagerFiles(path, lastFileEncrypted);
        }

        public static List<FileDownloadEx> GetDownloadManagerFiles(bool encrypted)
        {
            return GetDownloadManagerFiles(DownloadManagerListFile.FullName, encrypted);
        }

        /// <summary>
        /// Reads the list in the requested format, and if that throws or yields no entries, retries
        /// once in the opposite format with deleteFile set, so a file that parses in neither format
        /// is removed. A non-empty result from either attempt is returned. Otherwise the first
        /// attempt's exception is rethrown if there was one, then the second attempt's, and if
        /// neither threw the empty list is returned. For example, an encrypted file read with
        /// encrypted false fails to parse, the inner load returns an empty list, and the second
        /// attempt decrypts it.
        /// </summary>
        public static List<FileDownloadEx> GetDownloadManagerFiles(string path, bool encrypted)
        {
            lock (loadLock)
            {
                Exception readException = null;
                Exception decryptReadException = null;

                List<FileDownloadEx> files = null;
                List<FileDownloadEx> decryptfiles = null;

                try
                {
                    files = GetDownloadManagerFiles(path, encrypted, false);
                }
                catch (Exception ex)
                {
                    readException = ex;
                }

                // An empty result also triggers the retry, because the inner load turns a parse
                // failure into an empty list instead of throwing.
                if (files == null || files.Count <= 0)
                {
                    try
                    {
                        decryptfiles = GetDownloadManagerFiles(path, !encrypted, true);
                    }
                    catch (Exception ex)
                    {
                        decryptReadException = ex;
                    }

                    if (decryptfiles != null && decryptfiles.Count > 0)
                        return decryptfiles;

                    if (readException != null)
                        throw readException;
                    else
                        if (decryptReadException != null)
                            throw decryptReadException;

                    // Reached only when neither attempt threw and both produced empty lists; each
                    // inner call returns a list unless it throws, so this returns the first
                    // attempt's empty list.
                    return files ?? decryptfiles;
                }
                else
                {
                    return files;
                }
            }
        }

        /// <summary>
        /// Opens the list file under an exclusive lock, deserializes it as plain or encrypted XML
        /// rooted at DownloadManagerFiles, and drops entries that repeat a DriverGuid. A null or
        /// empty path, a missing file and a zero-length file each give an empty list without
        /// opening anything. A parse failure also gives an empty list; when deleteFile is true the
        /// file is deleted first, and an exception is thrown only if that delete fails.
        /// </summary>
        private static List<FileDownloadEx> GetDownloadManagerFiles(string path, bool encrypted, bool deleteFile)
        {
            lock (loadLock)
            {
                // if there is no path, return empty set
                if (string.IsNullOrEmpty(path)) return new List<FileDownloadEx>();

                int failureCount = 0;
                Exception lastEx = null;
                FileStream stream = null;
                List<FileDownloadEx> files = null;

                try
                {
                    // if file does not exist, return empty set
                    if (!File.Exists(path))
                    {
                        files = new List<FileDownloadEx>();
                    }

                    if (files == null)
                    {
                        if (new FileInfo(path).Length == 0)
                        {
                            files = new List<FileDownloadEx>();
                        }

                        if (files == null)
                        {
                            // The loop condition allows up to 11 open attempts (failureCount 0
                            // through 10), each failure followed by a one-second sleep, so a file
                            // held elsewhere can block this call for about 11 seconds before it
                            // throws.
                            while (stream == null && failureCount <= 10)
                            {
                                // attempt to load file
                                try
                                {
                                    // open download manager file
                                    // DownloadManagerFile.xml is just a quick open/close lock, not a manual lifecycle lock
                                    stream = IOUtility.FileGetStreamLocked(path, false);
                                }
                                catch (Exception ex)
                                {
                                    lastEx = ex;

                                    // wait a second
                                    System.Threading.Thread.Sleep(1000);
                                }
                                finally
                                {
                                    failureCount++;
                                }
                            }

                            // throw Ex if failed to complete after retries
                            if (stream == null)
                            {
                                // Keeps the last open failure as the inner exception, so the cause
                                // survives inside the generic lock message.
                                if (lastEx != null) throw (new ApplicationException(string.Format("Failed to acquire lock on download manager file '{0}' for load.", path), lastEx));
                                throw (new ApplicationException(string.Format("Failed to acquire lock on download manager file '{0}' for load.", path)));
                            }
                        }
                    }

                    // Still null only when a stream was opened above; each empty-list shortcut has
                    // already assigned files.
                    if (files == null)
                    {
                        try
                        {
                            XmlRootAttribute xmlRootAttr = new XmlRootAttribute();
                            xmlRootAttr.ElementName = "DownloadManagerFiles";

                            // attempt to load files
                            if (!encrypted)
                            {
                                files = SerializationUtility.FromXML<List<FileDownloadEx>>(stream, xmlRootAttr);

                                // The format flag is updated only on a non-null result, so a
                                // failed parse leaves the previous guess in place for the next
                                // call.
                                if (files != null)
                                    lastFileEncrypted = false;
                            }
                            else
                            {
                                files = SerializationUtility.FromEncryptedXML<List<FileDownloadEx>>(stream, xmlRootAttr);

                                if (files != null)
                                    lastFileEncrypted = true;
                            }

                            // Walks a snapshot copy because the live list shrinks during the loop.
                            // Each entry still present removes every later or earlier entry with
                            // the same DriverGuid, which keeps the first occurrence; for example,
                            // [A1, B, A2] with A1 and A2 sharing a GUID becomes [A1, B].
                            if (files != null)
                                new List<FileDownloadEx>(files).ForEach(delegate(FileDownloadEx file) { if (files.Contains(file)) files.RemoveAll((f) => (f != file && f.DriverGuid == file.DriverGuid)); });
                        }
                        catch (Exception ex)
                        {
                            // The exception is swallowed here unless deleteFile is set and the
                            // delete also fails; this is what lets the public overload fall back
                            // to the other format.
                            files = null;

                            if (deleteFile)
                            {
                                // delete file
                                try
                                {
                                    IOUtility.FileDelete(path);
                                }
                                catch
                                {
                                    throw new ApplicationException(string.Format("Failed to load download manager file list from '{0}'", path), ex);
                                }
                            }
                        }

                        if (files == null)
                            files = new List<FileDownloadEx>();
                    }
                }
                finally
                {
                    // Unlocks and disposes the stream on every exit path, including the empty-file
                    // and parse-failure paths, with cleanup errors ignored so they cannot hide the
                    // result or an earlier exception.
                    if (stream != null)
                    {
                        try { IOUtility.FileUnLock(stream); }
                        catch { }
                        try { stream.Dispose(); }
                        catch { }
                        stream = null;
                    }
                }
                return files;
            }
        }

        /// <summary>
        /// Writes the list to the default list file.
        /// </summary>
        public static void SaveDownloadManagerFiles(List<FileDownloadEx> files)
        {
            SaveDownloadManagerFiles(DownloadManagerListFile.FullName, files);
        }

        /// <summary>
        /// Replaces the file's contents with the encrypted XML form of the list and sets
        /// lastFileEncrypted to true. The open retries exactly as the load does, about 11 attempts
        /// over roughly 11 seconds. A null or empty path throws ArgumentNullException before any
        /// lock is taken.
        /// </summary>
        public static void SaveDownloadManagerFiles(string path, List<FileDownloadEx> files)
        {
            if (string.IsNullOrEmpty(path)) throw new ArgumentNullException("path");

            lock (loadLock)
            {
                try
                {
                    // Attribute and access-control adjustments are tried before opening and again
                    // after closing, and their failures are ignored, so a missing file or a
                    // permissions problem here does not block the save.
                    IOUtility.FileEnsureNormalAttributes(path);
                    IOUtility.FileSetAccessControl(path);
                }
                catch { }

                int failureCount = 0;
                Exception lastEx = null;
                FileStream stream = null;
                while (stream == null && failureCount <= 10)
                {
                    // attempt to open file
                    try
                    {
                        // open download manager file
                        // DownloadManagerFile.xml is just a quick open/close lock, not a manual lifecycle lock
                        stream = IOUtility.FileGetStreamLocked(path, FileMode.Create);
                    }
                    catch (Exception ex)
                    {
                        lastEx = ex;

                        // wait a second
                        System.Threading.Thread.Sleep(1000);
                    }
                    finally
                    {
                        failureCount++;
                    }
                }

                // throw Ex if failed to complete after retries
                if (stream == null)
                {
                    if (lastEx != null) throw (new ApplicationException(string.Format("Failed to acquire lock on download manager file '{0}' for save.", path), lastEx));
                    throw (new ApplicationException(string.Format("Failed to acquire lock on download manager file '{0}' for save.", path)));
                }

                try
                {
                    try
                    {
                        XmlRootAttribute xmlRootAttr = new XmlRootAttribute();
                        xmlRootAttr.ElementName = "DownloadManagerFiles";

                        // attempt to save files
                        SerializationUtility.ToEncryptedXML<List<FileDownloadEx>>(files, stream, xmlRootAttr);

                        lastFileEncrypted = true;
                    }
                    catch (Exception ex)
                    {
                        // Serialization failures are wrapped with the target path, and the finally
                        // below still releases the lock and the stream.
                        throw (new ApplicationException(string.Format("Failed to save download manager file list to '{0}'", path), ex));
                    }
                }
                finally
                {
                    if (stream != null)
                    {
                        try { IOUtility.FileUnLock(stream); }
                        catch { }
                        try { stream.Dispose(); }
                        catch { }
                        stream = null;
                    }
                }

                try
                {
                    IOUtility.FileEnsureNormalAttributes(path);
                    IOUtility.FileSetAccessControl(path);
                }
                catch { }
            }
        }

        /// <summary>
        /// Adds or re-queues one entry in the default list file.
        /// </summary>
        public static void AddDownloadManagerFile(FileDownloadEx file)
        {
            AddDownloadManagerFile(DownloadManagerListFile.FullName, file);
        }

        /// <summary>
        /// Load, merge and save run under updateLock so that no other call in this process can save
        /// in between.
        /// </summary>
        public static void AddDownloadManagerFile(string path, FileDownloadEx file)
        {
            lock (updateLock)
            {
                List<FileDownloadEx> files = GetDownloadManagerFiles(path);
                files = AddDownloadManagerFile(files, file);
                SaveDownloadManagerFiles(path, files);
            }
        }

        /// <summary>
        /// Wraps the single entry in a one-element list and merges it with the list-based overload;
        /// nothing is written to disk.
        /// </summary>
        public static List<FileDownloadEx> AddDownloadManagerFile(List<FileDownloadEx> files, FileDownloadEx file)
        {
            lock (updateLock)
            {
                List<FileDownloadEx> newFiles = new List<FileDownloadEx>(1);
                newFiles.Add(file);
                return AddDownloadManagerFiles(files, newFiles);
            }
        }

        public static void AddDownloadManagerFiles(IEnumerable<FileDownloadEx> newFiles)
        {
            AddDownloadManagerFiles(DownloadManagerListFile.FullName, newFiles);
        }

        /// <summary>
        /// Same read-merge-save cycle as the single-entry overload, for several entries at once.
        /// </summary>
        public static void AddDownloadManagerFiles(string path, IEnumerable<FileDownloadEx> newFiles)
        {
            lock (updateLock)
            {
                List<FileDownloadEx> files = GetDownloadManagerFiles(path);
                files = AddDownloadManagerFiles(files, newFiles);
                SaveDownloadManagerFiles(path, files);
            }
        }

        /// <summary>
        /// Merges by DriverGuid: an unknown entry is set to Queued and appended, while a known
        /// entry keeps its own object and data and is re-queued only if it is
        /// SuspendedByAutomation, Suspended or Error. Other statuses, such as one already
        /// downloading, stay as they are. A null existing list starts out empty, and the result
        /// comes back sorted and renumbered.
        /// </summary>
        public static List<FileDownloadEx> AddDownloadManagerFiles(List<FileDownloadEx> existingFiles, IEnumerable<FileDownloadEx> newFiles)
        {
            lock (updateLock)
            {
                if (existingFiles == null) existingFiles = new List<FileDownloadEx>();

                // add new files to existing
                foreach (FileDownloadEx newFile in newFiles)
                {
                    FileDownloadEx existingFile = GetFileDownloadByDriverGuid(existingFiles, newFile);
                    if (existingFile == null)
                    {
                        // add to list
                        newFile.Status = FileDownloadStatuses.Queued;
                        // The appended entry keeps the Sequence it arrived with, so the sort below
                        // places it among entries of equal SortRank by that value before
                        // renumbering.
                        existingFiles.Add(newFile);
                    }
                    else
                    {
                        if (existingFile.Status == FileDownloadStatuses.SuspendedByAutomation)
                        {
                            existingFile.Status = FileDownloadStatuses.Queued;
                        }
                        else if (existingFile.Status == FileDownloadStatuses.Suspended || existingFile.Status == FileDownloadStatuses.Error)
                        {
                            existingFile.Status = FileDownloadStatuses.Queued;
                        }
                    }
                }

                existingFiles = SortFileDownloadList(existingFiles);

                return existingFiles;
            }
        }

        public static void RemoveDownloadManagerFile(FileDownloadEx file)
        {
            RemoveDownloadManagerFile(DownloadManagerListFile.FullName, file);
        }

        /// <summary>
        /// Removal is keyed on DriverGuid alone, so a different instance that describes the same
        /// driver removes the stored entry.
        /// </summary>
        public static void RemoveDownloadManagerFile(string path, FileDownloadEx file)
        {
            RemoveDownloadManagerFile(path, file.DriverGuid);
        }

        /// <summary>
        /// Loads, removes and saves under updateLock; a GUID that is not in the list still causes
        /// the unchanged list to be saved.
        /// </summary>
        public static void RemoveDownloadManagerFile(string path, Guid driverGuid)
        {
            lock (updateLock)
            {
                List<FileDownloadEx> files = GetDownloadManagerFiles(path);
                if (files != null)
                {
                    files = RemoveDownloadManagerFile(files, driverGuid);
                    SaveDownloadManagerFiles(path, files);
                }
            }
        }

        public static List<FileDownloadEx> RemoveDownloadManagerFile(List<FileDownloadEx> files, FileDownloadEx file)
        {
            return RemoveDownloadManagerFile(files, file.DriverGuid);
        }

        /// <summary>
        /// Removes the first entry with the matching DriverGuid and re-sorts so the remaining
        /// Sequence values close the gap, for example 0,1,2 with entry 1 removed becomes 0,1. If
        /// nothing matches, the list is returned unsorted and unchanged.
        /// </summary>
        public static List<FileDownloadEx> RemoveDownloadManagerFile(List<FileDownloadEx> files, Guid driverGuid)
        {
            lock (updateLock)
            {
                FileDownloadEx file = GetFileDownloadByDriverGuid(files, driverGuid);
                if (file != null)
                {
                    files.Remove(file);
                    files = SortFileDownloadList(files);
                }
                return files;
            }
        }

        public static void MoveFileDownloadTop(FileDownloadEx file)
        {
            MoveFileDownloadTop(DownloadManagerListFile.FullName, file);
        }

        public static void MoveFileDownloadTop(string path, FileDownloadEx file)
        {
            lock (updateLock)
            {
                List<FileDownloadEx> files = GetDownloadManagerFiles(path);
                if (files != null)
                {
                    files = MoveFileDownloadTop(files, file);
                    SaveDownloadManagerFiles(path, files);
                }
            }
        }

        /// <summary>
        /// Target index 0; AlterFileDownloadSequence shifts the entries that were ahead of it down
        /// by one.
        /// </summary>
        public static List<FileDownloadEx> MoveFileDownloadTop(List<FileDownloadEx> files, FileDownloadEx file)
        {
            return AlterFileDownloadSequence(files, file, 0);
        }

        public static void MoveFileDownloadBottom(FileDownloadEx file)
        {
            MoveFileDownloadBottom(DownloadManagerListFile.FullName, file);
        }

        public static void MoveFileDownloadBottom(string path, FileDownloadEx file)
        {
            lock (updateLock)
            {
                List<FileDownloadEx> files = GetDownloadManagerFiles(path);
                if (files != null)
                {
                    files = MoveFileDownloadBottom(files, file);
                    SaveDownloadManagerFiles(path, files);
                }
            }
        }

        /// <summary>
        /// Targets the last index of the list that was passed in.
        /// </summary>
        public static List<FileDownloadEx> MoveFileDownloadBottom(List<FileDownloadEx> files, FileDownloadEx file)
        {
            return AlterFileDownloadSequence(files, file, files.Count - 1);
        }

        public static void MoveFileDownloadUp(FileDownloadEx file)
        {
            MoveFileDownloadUp(DownloadManagerListFile.FullName, file);
        }

        public static void MoveFileDownloadUp(string path, FileDownloadEx file)
        {
            lock (updateLock)
            {
                List<FileDownloadEx> files = GetDownloadManagerFiles(path);
                if (files != null)
                {
                    files = MoveFileDownloadUp(files, file);
                    SaveDownloadManagerFiles(path, files);
                }
            }
        }

        /// <summary>
        /// The target comes from the Sequence on the passed-in object rather than on the stored
        /// entry. A target of -1 for the first entry is clamped to 0, which leaves the list as it
        /// is.
        /// </summary>
        public static List<FileDownloadEx> MoveFileDownloadUp(List<FileDownloadEx> files, FileDownloadEx file)
        {
            return AlterFileDownloadSequence(files, file, file.Sequence - 1);
        }

        public static void MoveFileDownloadDown(FileDownloadEx file)
        {
            MoveFileDownloadDown(DownloadManagerListFile.FullName, file);
        }

        public static void MoveFileDownloadDown(string path, FileDownloadEx file)
        {
            lock (updateLock)
            {
                List<FileDownloadEx> files = GetDownloadManagerFiles(path);
                if (files != null)
                {
                    files = MoveFileDownloadDown(files, file);
                    SaveDownloadManagerFiles(path, files);
                }
            }
        }

        public static List<FileDownloadEx> MoveFileDownloadDown(List<FileDownloadEx> files, FileDownloadEx file)
        {
            // One position later than the passed-in object's Sequence. A target beyond the end is
            // clamped to the last index, so moving the last entry down changes nothing.
            return AlterFileDownloadSequence(files, file, file.Sequence + 1);
        }

        /// <summary>
        /// Moves the entry with the same DriverGuid to the given index and shifts the entries
        /// between its old and new positions by one to make room. For example, with A0 B1 C2 D3,
        /// moving D to 1 sets B to 2 and C to 3, D to 1, and the re-sort gives A0 D1 B2 C3. Because
        /// the final sort groups by SortRank first, an entry cannot move past entries of a
        /// different rank.
        /// </summary>
        private static List<FileDownloadEx> AlterFileDownloadSequence(List<FileDownloadEx> files, FileDownloadEx file, int sequence)
        {
            lock (updateLock)
            {
                if (files == null || file == null)
                    return files;

                // update sequence
                FileDownloadEx currFile = GetFileDownloadByDriverGuid(files, file);

                if (currFile != null)
                {
                    // ensure list is properly sorted
                    files = SortFileDownloadList(files);

                    // get original index
                    int originalSequence = files.IndexOf(currFile);

                    // cap sequence if out of bounds
                    if (sequence < 0) sequence = 0;
                    if (sequence >= files.Count) sequence = files.Count - 1;

                    if (originalSequence < 0 || originalSequence == sequence)
                        return files;

                    // shift all files in the way
                    for (int i = 0; i < files.Count; i++)
                    {
                        // Only one branch can apply on a given move: the first when moving toward
                        // the front (entries in [target, original) shift back), the second when
                        // moving toward the end (entries in (original, target] shift forward).
                        if (i < originalSequence && i >= sequence)
                            files[i].Sequence = i + 1;
                        else if (i > originalSequence && i <= sequence)
                            files[i].Sequence = i - 1;
                    }

                    // move file to new destination
                    currFile.Sequence = sequence;

                    // re-sort by sequence
                    files = SortFileDownloadList(files);
                }

                return files;
            }
        }

        /// <summary>
        /// Sorts and renumbers the given list, then always saves it to the default list file,
        /// whatever path it was loaded from.
        /// </summary>
        public static List<FileDownloadEx> SortFileDownloads(List<FileDownloadEx> files)
        {
            // sort files
            files = SortFileDownloadList(files);

            // save files
            SaveDownloadManagerFiles(files);

            // return sorted files
            return files;
        }

        /// <summary>
        /// Returns the per-user Downloads folder with distributor and product subfolders added, and
        /// creates it. When no Downloads location is found, or the lookup throws, it uses
        /// CommonApplicationData\distributor\product\Downloads instead. For example, distributor
        /// "Dist" and product "dist" compare equal ignoring case, so the product is dropped and the
        /// result is Downloads\Dist.
        /// </summary>
        public static string GetDefaultDownloadFolder(string distributorName, string productName)
        {
            string downloadsFolder = string.Empty;
            string path = string.Empty;

            if (string.Compare(distributorName, productName, true) == 0)
                productName = string.Empty;

            try
            {

                // Major version 6 or later takes the known-folder API; older systems fall back to
                // the personal documents folder with a Downloads subfolder.
                if (Environment.OSVersion.Version.Major >= 6)
                {
                    IntPtr pPath;
                    int result = SyteVia.Common.Windows.SystemLayer.NativeMethods.SHGetKnownFolderPath(SyteVia.Common.Windows.SystemLayer.NativeTypes.KnownFolder.Downloads, 0, IntPtr.Zero, out pPath);
                    // A zero result is S_OK; the returned native string is copied into managed
                    // memory and then freed with FreeCoTaskMem. Any other result leaves
                    // downloadsFolder empty, which leads to the common-data fallback below.
                    if (result == 0)
                    {
                        downloadsFolder = System.Runtime.InteropServices.Marshal.PtrToStringUni(pPath);
                        System.Runtime.InteropServices.Marshal.FreeCoTaskMem(pPath);
                    }
                }
                else
                {
                    System.Text.StringBuilder pathString = new StringBuilder(500);
                    Common.Windows.SystemLayer.NativeMethods.SHGetFolderPath(IntPtr.Zero,
                        (int)Common.Windows.SystemLayer.NativeTypes.CSIDL_WINDOWS.CSIDL_PERSONAL,
                        IntPtr.Zero, 
                        (uint)Common.Windows.SystemLayer.NativeTypes.SHGFP.SHGFP_TYPE_CURRENT, 
                        pathString);

                    string currentUserMyDocumentsFolder = pathString.ToString();

                    downloadsFolder = Path.Combine(currentUserMyDocumentsFolder, "Downloads");
                }

                if (!string.IsNullOrEmpty(downloadsFolder))
                {
                    path = downloadsFolder;

                    if (!string.IsNullOrEmpty(distributorName))
                    {
                        path = Path.Combine(path, distributorName);
                    }
                    if (!string.IsNullOrEmpty(productName))
                    {
                        // Repeats the equality test from the start of the method; productName was
                        // already emptied when the names matched, so this only matters if that
                        // first test did not apply.
                        if (string.Compare(distributorName, productName, true) != 0)
                            path = Path.Combine(path, productName);
                    }
                }
                else //No result, fall back to the common application data folder
                {
                    path = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

                    if (!string.IsNullOrEmpty(distributorName))
                    {
                        path = Path.Combine(path, distributorName);
                    }
                    if (!string.IsNullOrEmpty(productName))
                    {
                        if (string.Compare(distributorName, productName, true) != 0)
                            path = Path.Combine(path, productName);
                    }

                    path = Path.Combine(path, "Downloads");
                }
            }
            catch (Exception ex)
            {
                // Reporting is best effort: the partial path is attached to the exception for
                // diagnostics, and a failure while reporting is ignored so that the fallback path
                // is still computed.
                try
                {
                    ex.Data.Add("DownloadFolder", path);
                    ExceptionUtility.HandleException(ex, "Client");
                }
                catch { }

                path = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                if (!string.IsNullOrEmpty(distributorName))
                {
                    path = Path.Combine(path, distributorName);
                }
                if (!string.IsNullOrEmpty(productName))
                {
                    if (string.Compare(distributorName, productName, true) != 0)
                        path = Path.Combine(path, productName);
                }

                path = Path.Combine(path, "Downloads");
            }
            finally
            {
                // Runs on every path, so the returned folder has been created. A creation failure
                // is tagged with the folder path and rethrown to the caller instead of returning.
                try
                {
                    IOUtility.CreateFolder(path);
                }
                catch (Exception ex)
                {
                    try
                    {
                        ex.Data.Add("DownloadFolder", path);
                    }
                    catch { }

                    throw ex;
                }
            }

            return path;
        }

        private static FileDownloadEx GetFileDownloadByDriverGuid(IEnumerable<FileDownloadEx> files, FileDownloadEx file)
        {
            return GetFileDownloadByDriverGuid(files, file.DriverGuid);
        }

        /// <summary>
        /// Linear scan that returns the first entry whose DriverGuid matches, or null when none
        /// matches or the list is null.
        /// </summary>
        private static FileDownloadEx GetFileDownloadByDriverGuid(IEnumerable<FileDownloadEx> files, Guid driverGuid)
        {
            if (files != null)
            {
                foreach (FileDownloadEx checkFile in files)
                {
                    if (checkFile.DriverGuid == driverGuid)
                    {
                        return checkFile;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Sorts in place by SortRank and then by Sequence, then renumbers Sequence as 0,1,2,... in
        /// that order, so index and Sequence always agree afterwards. Entries with equal rank and
        /// equal Sequence may come out in either order, since List.Sort is not stable. The same
        /// list instance is returned.
        /// </summary>
        private static List<FileDownloadEx> SortFileDownloadList(List<FileDownloadEx> files)
        {
            // sort files
            files.Sort(delegate(FileDownloadEx f1, FileDownloadEx f2)
            {
                if (f1.SortRank == f2.SortRank)
                {
                    return f1.Sequence.CompareTo(f2.Sequence);
                }
                else
                {
                    return f1.SortRank.CompareTo(f2.SortRank);
                }
            });

            // uniquify sequence
            int seq = 0;
            files.ForEach(delegate(FileDownloadEx f) { f.Sequence = seq++; });

            // return sorted list of file downloads
            return files;
        }

        #endregion
    }
}
