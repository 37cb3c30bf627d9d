/*
 * Tests update checking and self-update against the real update cache folder under application
 * data, which the constructor and Dispose both delete along with this test's folder in the stub
 * server's www data. WriteManifest writes a manifest naming one file together with that file, and
 * Poll builds an UpdateManager for a manifest URL and polls once. Versions are compared with the
 * running library's version. Tests that start the updater wait for new text in updater.log beyond
 * its earlier length, since the updater runs as a separate process.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using SelroRex.Client;
using SelroRex.Configuration;
using SyteVia.ClientUpdater.Library;
using SyteVia.Common.Communication;
using SyteVia.Common.Windows.ClientUpdate;
using Xunit;
using ClientUpdaterEngine = SyteVia.ClientUpdater.Library.UpdaterEngine;

namespace SelroRex.Tests
{
	/// <summary>
	/// The update check (UpdateManager against manifests the test puts under the stand-in server's www folder) and
	/// the self-update before start (ApplyUpdate(), GetCacheFilePath(), the host stand-in stubs/updater). Uses the real update cache and
	/// updater log under the user's application data, and clears the cache.
	/// </summary>
	public class UpdateTests : IClassFixture<StubServerFixture>, IDisposable
	{
		private readonly StubServerFixture _server;
		/// <summary>
		/// The new folder name serves as the www subfolder, so the manifest URL is the server URL
		/// plus this name, and as the name of the file that one apply test copies.
		/// </summary>
		private readonly string _folder = "update-test-" + Guid.NewGuid().ToString("N");
		private readonly string _www;
		/// <summary>
		/// Folder of the cache file; a manifest written here acts as an already downloaded update.
		/// </summary>
		private static readonly string CacheFolder = Path.GetDirectoryName(ClientUpdaterEngine.GetCacheFilePath());

		public UpdateTests(StubServerFixture server)
		{
			_server = server;
			_www = Path.Combine(StubServerFixture.RepoRoot, "stubs", "server", "data", "www", _folder);
			// Dispose is called first to clear a cache left by an earlier run, because the tests
			// check whether the cache file exists.
			Dispose();
		}

		public void Dispose()
		{
			foreach (string folder in new[] { CacheFolder, _www })
				if (Directory.Exists(folder))
					Directory.Delete(folder, true);
		}

		/// <summary>Writes a manifest of the given version listing one file, and the file, into a folder.</summary>
		private static void WriteManifest(string folder, string version, string file, string application)
		{
			Directory.CreateDirectory(folder);
			// The application text is inserted unescaped, so callers can add startCommand and
			// properties elements to the manifest.
			File.WriteAllText(Path.Combine(folder, "manifest.xml"), "<manifest version=\"" + version + "\"><application>" + application +
				"</application><files><file source=\"" + file + "\" /></files></manifest>");
			File.WriteAllText(Path.Combine(folder, file), "update of " + file);
		}

		private UpdateManager Poll(string url, Action<UpdateManager> subscribe)
		{
			CALNELIOConfig config = new CALNELIOConfig("Calnelio", "SelroRex");
			config.ManifestURL = url;
			UpdateManager manager = new UpdateManager(config, new ClientRetryManager("Calnelio", "SelroRex"));
			subscribe(manager);
			// The poll returns only after the check: a found update has raised UpdateFound by
			// then, and a failure after retries comes out as the exception.
			manager.PollForUpdate(null);
			return manager;
		}

		private static Version Running
		{
			// under xunit there is no entry assembly: the running version is the library's
			get { return typeof(UpdateManager).Assembly.GetName().Version; }
		}

		[Fact]
		public void NewerManifestVersionIsDownloadedIntoTheCacheAndFound()
		{
			WriteManifest(_www, new Version(Running.Major, Running.Minor + 1, 0, 0).ToString(), "notes.txt", "");
			int found = 0;
			UpdateManager manager = Poll(_server.Url + _folder + "/manifest.xml", m => m.UpdateFound += (s, e) => found++);
			Assert.True(manager.HasUpdate);
			Assert.Equal(1, found);
			Assert.True(File.Exists(ClientUpdaterEngine.GetCacheFilePath()));
			// The file listed in the manifest is downloaded into the cache folder next to the
			// cache file.
			Assert.Equal("update of notes.txt", File.ReadAllText(Path.Combine(CacheFolder, "notes.txt")));

			// the client run as Program.Main runs it offers the update when its window is shown; Update Now starts
			// the updater (beside the program) and ends the client without an unhandled exception
			StubServerFixture.PointApiServices(_server.Url);
			string configFile = Path.Combine(_www, "calnelio.config.dat");
			File.WriteAllText(configFile, "<config><distributorName>SelroRexUpdateTest</distributorName><productName>SelroRex</productName><manifestURL>" +
				_server.Url + _folder + "/manifest.xml</manifestURL></config>");
			CALNELIOConfig clientConfig = CALNELIOConfig.Load(configFile);
			string updater = Path.Combine(Application.StartupPath, "SyteVia.ClientUpdater.exe");
			// The updater is copied beside Application.StartupPath, where the client starts it,
			// and deleted in finally.
			File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SyteVia.ClientUpdater.exe"), updater, true);
			string log = Path.Combine(Path.GetDirectoryName(CacheFolder), "updater.log");
			// Only log text written after this length belongs to this test.
			long logLength = File.Exists(log) ? new FileInfo(log).Length : 0;
			Form offered = null;
			try
			{
				using (var client = new ClientWizardController(clientConfig))
				{
					// The form shown when the window opens is the update offer; clicking its
					// accept button starts the updater and ends the client, so Application.Run
					// returns.
					FormsHelper.WhenFormsOpen(form => { offered = form; form.AcceptButton.PerformClick(); }, () => { Assert.True(client.Initialize()); Application.Run(client); });
					Assert.True(client.WizardForm.IsDisposed);
				}
			}
			finally
			{
				File.Delete(updater);
			}
			Assert.IsType<UpdateConfirm>(offered);
			// Polls up to 100 times at 100 ms each, about ten seconds, for the updater process to
			// append to the log.
			for (int i = 0; i < 100 && (!File.Exists(log) || new FileInfo(log).Length == logLength); i++)
				Thread.Sleep(100);
			Assert.Contains("update SelroRex from " + clientConfig.ManifestURL + " (config " + configFile + ")", File.ReadAllText(log).Substring((int)logLength));
		}

		[Fact]
		public void SameManifestVersionIsNoUpdate()
		{
			// An equal version is not an update: no event fires and nothing is cached.
			WriteManifest(_www, Running.ToString(), "notes.txt", "");
			int found = 0;
			UpdateManager manager = Poll(_server.Url + _folder + "/manifest.xml", m => m.UpdateFound += (s, e) => found++);
			Assert.False(manager.HasUpdate);
			Assert.Equal(0, found);
			Assert.False(File.Exists(ClientUpdaterEngine.GetCacheFilePath()));
		}

		[Fact]
		public void ServerDownGoesThroughRetryThenFails()
		{
			ClientRetryManager retryManager = new ClientRetryManager("Calnelio", "SelroRex");
			int retries = 0;
			WebException ex = Assert.Throws<WebException>(() => Poll("http://127.0.0.1:" + StubServerFixture.FreePort() + "/manifest.xml",
				m => m.Retry += (s, e) => { retries++; retryManager.AutoRetryAndShowMessage(e); }));
			// ConnectFailure shows that the closed port caused the failure, and Retry fired
			// MaxRetryCount + 1 times before it.
			Assert.Equal(WebExceptionStatus.ConnectFailure, ex.Status);
			Assert.Equal(ClientRetryManager.MaxRetryCount + 1, retries);
		}

		[Fact]
		public void NoCachedUpdateIsNothingToApply()
		{
			// With the cache cleared there is nothing to apply, and the result is null.
			Assert.Null(ClientUpdaterEngine.ApplyUpdate());
		}

		[Fact]
		public void CachedUpdateIsCopiedIntoTheProgramFolder()
		{
			string target = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, _folder + ".txt");
			WriteManifest(CacheFolder, "9.0.0.0", _folder + ".txt", "");
			try
			{
				Assert.Null(ClientUpdaterEngine.ApplyUpdate());
				Assert.Equal("update of " + _folder + ".txt", File.ReadAllText(target));
				Assert.False(File.Exists(ClientUpdaterEngine.GetCacheFilePath()));
			}
			finally
			{
				File.Delete(target);
			}
		}

		[Fact]
		public void CachedUpdateOfARunningProgramIsHandedToTheUpdater()
		{
			// Naming the running process's executable makes the update target a file in use, so it
			// is handed to the updater rather than copied.
			string running = Process.GetCurrentProcess().ProcessName + ".exe";
			WriteManifest(CacheFolder, "9.0.0.0", running, "<startCommand>" + running + "</startCommand><properties><additionalEntryPoints file=\"Helper.exe\" /></properties>");
			string log = Path.Combine(Path.GetDirectoryName(CacheFolder), "updater.log");
			long logLength = File.Exists(log) ? new FileInfo(log).Length : 0;

			Assert.Null(ClientUpdaterEngine.ApplyUpdate());

			string parmsFile = Path.Combine(CacheFolder, "update." + LaunchParms.FileExtension);
			LaunchParms parms = LaunchParms.LoadFile<LaunchParms>(parmsFile);
			// The launch parameters wait for the running executable, then start it and the
			// additional entry point Helper.exe.
			Assert.Equal(new[] { running }, parms.FileNamesToWait);
			Assert.Equal(new[] { running, "Helper.exe" }, parms.ExecutableFilesToStart);
			Assert.False(File.Exists(ClientUpdaterEngine.GetCacheFilePath()));
			for (int i = 0; i < 100 && (!File.Exists(log) || new FileInfo(log).Length == logLength); i++)
				Thread.Sleep(100);
			Assert.Contains("apply update " + parmsFile + " to " + AppDomain.CurrentDomain.BaseDirectory + "; wait for " + running, File.ReadAllText(log).Substring((int)logLength));
		}

		[Fact]
		public void FileIsCopiedIntoANewDottedFolderAndADeniedDeleteEnds()
		{
			string folder = Path.Combine(Path.GetTempPath(), _folder, "v1.2");
			try
			{
				// The dotted folder v1.2 does not exist yet; CopyFileToDirectory creates it and
				// returns the path of the copy.
				Assert.Equal(Path.Combine(folder, "SelroRex.Library.dll"), UpdaterHelper.CopyFileToDirectory("SelroRex.Library.dll", folder));
			}
			finally
			{
				Directory.Delete(Path.GetDirectoryName(folder), true);
			}
			// a system file that access is denied to delete, held by no process of its name
			Assert.True(Task.Run(() => UpdaterHelper.ForceDeleteFile("/proc/version")).Wait(10000));
		}

		[Fact]
		public void SavedExceptionIsLoadedAgain()
		{
			UpdaterHelper.SaveExceptionToFile(new InvalidOperationException("update failed"));
			try
			{
				// The saved exception is read back from the exception log file with its message;
				// finally deletes that file.
				Assert.Equal("update failed", UpdaterHelper.LoadSavedException().Message);
			}
			finally
			{
				File.Delete(UpdaterHelper.GetExceptionLogPath());
			}
		}
	}
}
