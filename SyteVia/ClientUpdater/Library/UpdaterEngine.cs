using System;
using System.Diagnostics;
using System.IO;
using System.Xml;
using Microsoft.ApplicationBlocks.Updater;

namespace SyteVia.ClientUpdater.Library
{
    /// <summary>
    /// Applies the update the client's UpdateManager downloaded into the update cache: the saved manifest
    /// (the cache file <see cref="GetCacheFilePath"/> names) and the manifest's files beside it.
    /// </summary>
    public class UpdaterEngine
    {
        #region Constants

        /// <summary>The host program that replaces files which are in use.</summary>
        public const string HostFileName = "SyteVia.ClientUpdater.exe";

        #endregion

        #region Methods

        /// <summary>
        /// Applies a downloaded update to the program's folder, if there is one: copies its files there, or, when
        /// some of its executable files are running, saves a <see cref="LaunchParms"/> file beside the cache and
        /// starts the host program with it. The cache file is removed once the update is applied or handed over.
        /// </summary>
        /// <returns>Null when the update was applied or there is none; otherwise the error.</returns>
        public static Exception ApplyUpdate()
        {
            try
            {
                string cacheFile = GetCacheFilePath();
                // No cache file means no pending update, and that returns null just as success
                // does.
                if (!File.Exists(cacheFile))
                    return null;

                XmlDocument document = new XmlDocument();
                document.Load(cacheFile);
                Manifest manifest = Manifest.Load(document);
                string cacheFolder = Path.GetDirectoryName(cacheFile);
                string programFolder = AppDomain.CurrentDomain.BaseDirectory;

                // Executable files and entry points are matched by process name. False keeps this
                // process in the check, so an update that lists the running program hands off to
                // the host.
                string[] filesInUse = UpdaterHelper.GetRunningProcessFiles(UpdaterHelper.GetExecutableFiles(manifest), false);
                // GetRunningProcessFiles returns null, never an empty array, when nothing is in
                // use.
                if (filesInUse != null)
                {
                    LaunchParms parms = new LaunchParms(filesInUse, UpdaterHelper.GetManifestEntryPoints(manifest));
                    parms.HostWorkingDirectory = programFolder;
                    parms.FilePath = Path.Combine(cacheFolder, "update." + LaunchParms.FileExtension);
                    parms.Save(parms.FilePath);
                    // The parms path is quoted so a folder with spaces stays one argument.
                    Process.Start(Path.Combine(programFolder, HostFileName), "\"" + parms.FilePath + "\"");
                }
                else
                {
                    foreach (FileManifest file in manifest.Files)
                        File.Copy(Path.Combine(cacheFolder, file.Source), Path.Combine(programFolder, file.Source), true);
                }

                // This line is reached on both paths, so a later call finds no update. If any step
                // above throws, the cache file stays and the next call tries again.
                File.Delete(cacheFile);
                return null;
            }
            catch (Exception ex)
            {
                // Errors are returned, not thrown, and the caller decides how to report them.
                return ex;
            }
        }

        /// <summary>
        /// Gets the cache file: the manifest of a downloaded update, in the update cache folder of the user's
        /// application data.
        /// </summary>
        public static string GetCacheFilePath()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "SyteVia", "ClientUpdater", "Cache", "manifest.xml");
        }

        #endregion
    }
}
