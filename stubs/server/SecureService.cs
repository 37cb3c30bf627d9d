// Stand-in for the vendor's SelroRex secure service: sign-in against data/accounts.xml (e-mail + password,
// or Facebook user ID), a registration key check that always refuses, download counts per machine token
// against data/download-limit.txt (state: downloads.txt), driver file records from data/driver-files.xml
// (files served from data/www), and a log (state: log.xml).
using System;
using System.IO;
using System.Linq;
using System.Security;
using System.Security.Cryptography;
using System.Xml;
using SyteVia.API.Types;
using SyteVia.Common.Cryptography;
using SyteVia.DriverDetective.ExceptionLogging.CustomExceptions;

namespace SelroRex.StubServer
{
	public static partial class StubServices
	{
		/// <summary>The user token of the account with this (encrypted) e-mail and password, else empty.</summary>
		public static string AuthenticateUser(XmlElement request, SoapCall call)
		{
			string email = Cryptographer.DecryptDefault(SoapCall.Text(request, "Email"));
			string password = Cryptographer.DecryptDefault(SoapCall.Text(request, "Password"));
			return UserToken(call, a => string.Equals(a.GetAttribute("email"), email, StringComparison.OrdinalIgnoreCase) && a.GetAttribute("password") == password);
		}

		/// <summary>The user token of the account with this Facebook user ID, else empty.</summary>
		public static string FacebookConnect(XmlElement request, SoapCall call)
		{
			string facebookUserID = SoapCall.Text(request, "FacebookUserID");
			return UserToken(call, a => !string.IsNullOrEmpty(facebookUserID) && a.GetAttribute("facebookUserID") == facebookUserID);
		}

		/// <summary>
		/// The licence check: it always refuses, with a key fault (the key of a known user is not activated,
		/// any other is invalid).
		/// </summary>
		public static string ValidateRegistrationKey(XmlElement request, SoapCall call)
		{
			bool known = UserToken(call, a => a.GetAttribute("userToken") == SoapCall.Text(request, "userToken")) != "";
			KeyException.FaultCodes code = known ? KeyException.FaultCodes.KeyNotActivated : KeyException.FaultCodes.KeyInvalid;
			call.OutHeaders = "<KeyFaultHeader xmlns=\"http://api.sytevia.types/2010/9\"><FaultCode>" + (int)code + "</FaultCode><FaultMessage>"
				+ (known ? "The registration key has not been activated." : "The registration key is not valid.") + "</FaultMessage></KeyFaultHeader>";
			return "false";
		}

		/// <summary>True while the machine has fewer recorded downloads than the limit.</summary>
		public static string ValidateDownloadCount(XmlElement request, SoapCall call)
		{
			string machine = SoapCall.Text(request, "machineToken") + " ";
			string downloads = call.State("downloads.txt");
			int count = File.Exists(downloads) ? File.ReadAllLines(downloads).Count(l => l.StartsWith(machine)) : 0;
			return XmlConvert.ToString(count < int.Parse(File.ReadAllText(call.Data("download-limit.txt")).Trim()));
		}

		/// <summary>Records a download of a catalog driver for the machine; false for an unknown driver.</summary>
		public static string DownloadComplete(XmlElement request, SoapCall call)
		{
			if (DriverFile(call, SoapCall.Text(request, "Id")) == null)
				return "false";
			File.AppendAllText(call.State("downloads.txt"), SoapCall.Text(request, "machineToken") + " " + SoapCall.Text(request, "Id") + Environment.NewLine);
			return "true";
		}

		/// <summary>The file record (FileDownload XML) of a catalog driver, none for an unknown one.</summary>
		public static string GetDriverFileDownload(XmlElement request, SoapCall call)
		{
			XmlElement driver = DriverFile(call, SoapCall.Text(request, "Id"));
			if (driver == null)
				return null;
			string path = Path.Combine(call.Data("www"), driver.GetAttribute("file"));
			FileDownload file = new FileDownload();
			file.DownloadURI = call.BaseUrl + driver.GetAttribute("file");
			file.Name = Path.GetFileName(path);
			file.Size = new FileInfo(path).Length;
			using (MD5 md5 = MD5.Create())
				file.Hash = BitConverter.ToString(md5.ComputeHash(File.ReadAllBytes(path))).Replace("-", "");
			return SecurityElement.Escape(file.ToXML());
		}

		/// <summary>Appends the log entry to the log.</summary>
		public static string WriteLogEntry(XmlElement request, SoapCall call)
		{
			File.AppendAllText(call.State("log.xml"), SoapCall.Text(request, "logEntry") + Environment.NewLine);
			return null;
		}

		#region Helpers
		private static string UserToken(SoapCall call, Func<XmlElement, bool> match)
		{
			XmlElement account = Account(call.DataDir, match);
			return account == null ? "" : account.GetAttribute("userToken");
		}

		/// <summary>The first account of data/accounts.xml that matches, or null (also used by FacebookService).</summary>
		internal static XmlElement Account(string dataDir, Func<XmlElement, bool> match)
		{
			XmlDocument accounts = new XmlDocument();
			accounts.Load(Path.Combine(dataDir, "accounts.xml"));
			return accounts.DocumentElement.ChildNodes.OfType<XmlElement>().FirstOrDefault(match);
		}

		private static XmlElement DriverFile(SoapCall call, string driverGuid)
		{
			Guid id;
			if (!Guid.TryParse(driverGuid, out id))
				return null;
			XmlDocument files = new XmlDocument();
			files.Load(call.Data("driver-files.xml"));
			return files.DocumentElement.ChildNodes.OfType<XmlElement>().FirstOrDefault(d => new Guid(d.GetAttribute("driverGuid")) == id);
		}
		#endregion
	}
}
