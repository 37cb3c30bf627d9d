namespace SyteVia.Common.Windows.ClientUpdate
{
    using System;
    using System.Collections;
    using System.IO;
    using System.Net;
    using System.Reflection;
    using System.Windows.Forms;
    using System.Xml;
    using Microsoft.ApplicationBlocks.Updater;
    using SyteVia.ClientUpdater.Library;
    using SyteVia.Common.Client;
    using SyteVia.Common.Communication;

    /// <summary>
    /// Checks the update manifest at the configuration's manifest address for a newer version of the running
    /// client. An update it finds is downloaded into the update cache (the manifest's files, then the manifest
    /// itself as the cache file <see cref="UpdaterEngine.GetCacheFilePath"/> names), where the client updater applies it.
    /// A failure to reach the server is offered to the <see cref="CommBase.Retry"/> handlers.
    /// </summary>
    public class UpdateManager : CommBase
    {
        #region Private Members

        /// <summary>
        /// The same delegate is handed to OnRetry so that a retry calls PollForUpdate again. Its
        /// type is also the key under which the retry count is reset.
        /// </summary>
        private delegate void PollForUpdateDelegate(Form owner);

        private readonly ClientStaticConfigBase _config;
        private readonly ClientRetryManager _retryManager;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateManager"/> class.
        /// </summary>
        /// <param name="config">The configuration that holds the manifest address.</param>
        /// <param name="retryManager">The retry manager that tells connection failures from other errors.</param>
        public UpdateManager(ClientStaticConfigBase config, ClientRetryManager retryManager)
        {
            _config = config;
            _retryManager = retryManager;
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised when a poll has found (and downloaded) a newer version.
        /// </summary>
        public event EventHandler UpdateFound;

        #endregion

        #region Properties

        /// <summary>
        /// Gets whether the last poll found a newer version.
        /// </summary>
        public bool HasUpdate { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        /// Reads the update manifest and compares its version with the running client's; a newer version is
        /// downloaded into the update cache and raises <see cref="UpdateFound"/>.
        /// </summary>
        /// <param name="owner">The window the check is made for.</param>
        public void PollForUpdate(Form owner)
        {
            try
            {
                Uri manifestUri = new Uri(_config.ManifestURL);
                using (WebClient client = new WebClient())
                {
                    XmlDocument document = new XmlDocument();
                    document.LoadXml(client.DownloadString(manifestUri));
                    Manifest manifest = Manifest.Load(document);
                    // GetEntryAssembly is null when no managed executable started the process;
                    // this assembly's version is used then.
                    Version running = (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName().Version;
                    // Versions compare part by part, so 1.10 is newer than 1.9. An equal or older
                    // manifest version leaves HasUpdate false, and a malformed version string
                    // throws into the catch.
                    HasUpdate = new Version(manifest.Version) > running;
                    if (HasUpdate)
                    {
                        string cacheFile = UpdaterEngine.GetCacheFilePath();
                        string cacheFolder = Path.GetDirectoryName(cacheFile);
                        Directory.CreateDirectory(cacheFolder);
                        foreach (FileManifest file in manifest.Files)
                        {
                            // A source such as "..\x.dll" that resolves outside the cache folder
                            // is refused. The separator is appended so that a sibling folder like
                            // "cache2" does not pass as "cache".
                            if (!Path.GetFullPath(Path.Combine(cacheFolder, file.Source)).StartsWith(cacheFolder + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
                                throw new InvalidDataException("The update file " + file.Source + " is outside the update cache.");
                            client.DownloadFile(new Uri(manifestUri, file.Source), Path.Combine(cacheFolder, file.Source));
                        }
                        // The manifest is written only after every file has downloaded, so a
                        // download that throws never gets this manifest into the cache.
                        document.Save(cacheFile);
                    }
                }
                InitializeRetryCount(typeof(PollForUpdateDelegate));
            }
            catch (Exception ex)
            {
                if (_retryManager.IsWebServiceException(ex))
                {
                    // When a handler has already called PollForUpdate again, that call did the
                    // work and its own error handling. This call then returns without resetting
                    // the count or rethrowing.
                    RetryEventArgs e = OnRetry(new PollForUpdateDelegate(PollForUpdate), false, new ArrayList { owner }, ex);
                    if (e.RetryFunctionCalled)
                        return;
                }
                InitializeRetryCount(typeof(PollForUpdateDelegate));
                // Errors that are not connection failures, and connection failures that no handler
                // retried, are rethrown after the count is reset.
                throw;
            }

            // The event is raised outside the try, so an exception from a handler is never taken
            // for a poll failure and retried.
            if (HasUpdate && UpdateFound != null)
                UpdateFound(this, EventArgs.Empty);
        }

        #endregion
    }
}
