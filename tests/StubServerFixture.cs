using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;

namespace SelroRex.Tests
{
	/// <summary>
	/// Starts the stand-in server (stubs/server, built with the tests) under mono on a free port with a
	/// fresh state folder, and stops it on Dispose. Use as IClassFixture&lt;StubServerFixture&gt; or directly.
	/// </summary>
	public sealed class StubServerFixture : IDisposable
	{
		private readonly Process _process;

		public StubServerFixture()
		{
			// The port is only probed free. If another process takes it before the server binds,
			// the start check below throws.
			Port = FreePort();
			StateDir = Path.Combine(Path.GetTempPath(), "stubserver-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(StateDir);
			string exe = Path.Combine(RepoRoot, "stubs", "server", "bin", "Debug", "net48", "SelroRex.StubServer.exe");
			// Both paths are quoted in case they contain spaces.
			ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + exe + "\" " + Port + " \"" + StateDir + "\"");
			info.UseShellExecute = false;
			info.RedirectStandardOutput = true;
			_process = Process.Start(info);
			// This blocks until the server prints its first line. Null means it exited without
			// printing.
			string line = _process.StandardOutput.ReadLine();
			if (line == null || !line.StartsWith("listening on"))
				throw new InvalidOperationException("stand-in server did not start: " + line);
		}

		/// <summary>A TCP port nobody listens on (yet).</summary>
		public static int FreePort()
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			// Stopping the probe frees the port, but nothing reserves it for the caller.
			probe.Stop();
			return port;
		}

		/// <summary>The repository root: the folder above the test assembly that holds SelroRex.sln.</summary>
		public static string RepoRoot
		{
			get
			{
				DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
				// This walks up from the test output folder. If no SelroRex.sln is found, dir
				// becomes null past the root and the loop throws NullReferenceException.
				while (!File.Exists(Path.Combine(dir.FullName, "SelroRex.sln")))
					dir = dir.Parent;
				return dir.FullName;
			}
		}

		public int Port { get; private set; }

		/// <summary>http://127.0.0.1:&lt;port&gt;/</summary>
		public string Url { get { return "http://127.0.0.1:" + Port + "/"; } }

		/// <summary>The server's writable state folder (hits.log and the files each service writes).</summary>
		public string StateDir { get; private set; }

		/// <summary>
		/// Sets a URL setting of a generated (internal) Settings class; proxies created afterwards use it.
		/// </summary>
		public static void PointSetting(Assembly assembly, string settingsClass, string setting, string url)
		{
			// The generated Settings class is internal, so it is reached by name. GetType with
			// true throws if the name is wrong.
			SettingsBase settings = (SettingsBase)assembly.GetType(settingsClass, true).GetProperty("Default").GetValue(null, null);
			// The change is made in memory only. Proxies that already exist keep their old URL.
			settings[setting] = url;
		}

		/// <summary>Points the secure service proxy (SelroRexService) at the server of <paramref name="url"/>.</summary>
		public static void PointSecureService(string url)
		{
			PointSetting(typeof(SelroRex.Services.SelroRexService).Assembly, "SelroRex.Communication.Properties.Settings", "SelroRex_Communication_WSSelroRex_SecureService", url + "secure/SecureService.asmx");
		}

		/// <summary>Points the SyteVia API service proxies (driver, manufacturer, ping) at the server of <paramref name="url"/>.</summary>
		public static void PointApiServices(string url)
		{
			foreach (string service in new[] { "DriverService", "ManufacturerService", "PingService" })
				PointSetting(typeof(SyteVia.API.Types.Device).Assembly, "SyteVia.API.Properties.Settings", "SyteVia_API_" + service, url + "SyteVia.API/" + service + ".asmx");
		}

		public void Dispose()
		{
			// Kill throws InvalidOperationException if the process has already exited; cleanup
			// goes on either way.
			try
			{
				_process.Kill();
				_process.WaitForExit(5000);
			}
			catch (InvalidOperationException)
			{
			}
			// Best effort: a file still held open leaves the folder behind.
			try
			{
				Directory.Delete(StateDir, true);
			}
			catch (IOException)
			{
			}
		}
	}
}
