// Stand-in for SyteVia.DownloadManager.Client.exe, the vendor's download manager that the client starts (it cannot be
// had). It reads its argument, the starter file (a LaunchParms *.dwnldmgr file that DmHelper wrote), and appends the
// driver GUIDs it was asked to download to <application data>/DownloadManagerRequests.log. It downloads nothing.
using System;
using System.IO;
using System.Xml;

namespace SyteVia.DownloadManager.Client
{
	internal static class Program
	{
		private static int Main(string[] args)
		{
			string request;
			if (args.Length == 0 || !File.Exists(args[0]))
			{
				request = "no starter file: " + string.Join(" ", args);
			}
			else
			{
				XmlDocument doc = new XmlDocument();
				doc.Load(args[0]);
				XmlNodeList guids = doc.DocumentElement.SelectNodes("driverGuids");
				string[] drivers = new string[guids.Count];
				for (int i = 0; i < drivers.Length; i++)
					drivers[i] = new Guid(guids[i].InnerText).ToString();
				request = "download " + string.Join(", ", drivers) + " (starter file " + args[0] + ")";
			}
			string log = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "DownloadManagerRequests.log");
			Directory.CreateDirectory(Path.GetDirectoryName(log));
			File.AppendAllText(log, DateTime.Now.ToString("s") + " " + request + Environment.NewLine);
			return 0;
		}
	}
}
