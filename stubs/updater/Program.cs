// Stand-in for SyteVia.ClientUpdater.exe, the vendor's host program that installs client updates (it cannot be had).
// It reads its argument, the client's configuration file (update from the manifest it names) or a LaunchParms
// (*.updatemgr) file that ClientUpdater.Library.UpdaterEngine wrote (replace files in use), and appends what it was asked to do
// to <application data>/SyteVia/ClientUpdater/updater.log. It changes no files.
using System;
using System.IO;
using System.Xml;

namespace SyteVia.ClientUpdater
{
	internal static class Program
	{
		private static int Main(string[] args)
		{
			string request;
			if (args.Length == 0 || !File.Exists(args[0]))
			{
				request = "no request file: " + string.Join(" ", args);
			}
			else
			{
				XmlDocument doc = new XmlDocument();
				doc.Load(args[0]);
				XmlElement root = doc.DocumentElement;
				if (args[0].EndsWith(".updatemgr", StringComparison.OrdinalIgnoreCase))
					request = "apply update " + args[0] + " to " + Text(root, "HostWorkingDirectory") + "; wait for " + Text(root, "FileNamesToWait") + "; start " + Text(root, "ExecutableFilesToStart");
				else
					request = "update " + Text(root, "productName") + " from " + Text(root, "manifestURL") + " (config " + args[0] + ")";
			}
			string log = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "SyteVia", "ClientUpdater", "updater.log");
			Directory.CreateDirectory(Path.GetDirectoryName(log));
			File.AppendAllText(log, DateTime.Now.ToString("s") + " " + request + Environment.NewLine);
			return 0;
		}

		/// <summary>The text of a child element, its child elements' texts joined by commas.</summary>
		private static string Text(XmlElement parent, string name)
		{
			XmlElement child = parent[name];
			if (child == null)
				return "";
			if (!child.HasChildNodes || child.FirstChild is XmlText)
				return child.InnerText;
			string[] items = new string[child.ChildNodes.Count];
			for (int i = 0; i < items.Length; i++)
				items[i] = child.ChildNodes[i].InnerText;
			return string.Join(", ", items);
		}
	}
}
