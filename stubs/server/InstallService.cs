// Stand-in for the vendor's WSSelroRex web service method that InstallNorton calls (ValidateThirdPartyInstall):
// decides the NortonInstallStatuses bits of the server from the InstallValidationMessage the program sends,
// against the requirements of the third party application in data/install.xml.
using System.Xml;

namespace SelroRex.StubServer
{
	public static partial class StubServices
	{
		private const int CheckedOperatingSystemValid = 16, CheckedDiskSpace = 32, CheckedRam = 64;

		/// <summary>
		/// Adds to the message's CurrentStatus the bits of the requirements met: operating system (bit flag
		/// and service pack), free disk space, installed RAM. The caller's location is not known here, so
		/// CheckedGeoLocation is never granted.
		/// </summary>
		public static string ValidateThirdPartyInstall(XmlElement request, SoapCall call)
		{
			XmlDocument message = new XmlDocument();
			message.LoadXml(SoapCall.Text(request, "xml"));
			XmlElement m = message.DocumentElement;
			int status = XmlConvert.ToInt32(SoapCall.Text(m, "CurrentStatus"));

			XmlDocument data = new XmlDocument();
			data.Load(call.Data("install.xml"));
			XmlElement app = (XmlElement)data.SelectSingleNode("/install/application[@id='" + SoapCall.Text(m, "ThirdPartyAppID") + "']");
			if (app == null)
				return status.ToString();

			long osFlag = XmlConvert.ToInt64(SoapCall.Text(m, "OperatingSystemBitFlag"));
			int servicePack = XmlConvert.ToInt32(SoapCall.Text(m, "OperatingSystemServicePack"));
			foreach (XmlElement os in app.SelectNodes("operatingSystem"))
				if ((XmlConvert.ToInt64(os.GetAttribute("bitFlag")) & osFlag) != 0 && servicePack >= XmlConvert.ToInt32(os.GetAttribute("minServicePack")))
					status |= CheckedOperatingSystemValid;
			if (XmlConvert.ToInt64(SoapCall.Text(m, "DriveFreeSpaceBytes")) >= XmlConvert.ToInt64(app.GetAttribute("minDriveFreeSpaceBytes")))
				status |= CheckedDiskSpace;
			if (XmlConvert.ToDouble(SoapCall.Text(m, "InstalledRamBytes")) >= XmlConvert.ToDouble(app.GetAttribute("minInstalledRamBytes")))
				status |= CheckedRam;
			return status.ToString();
		}
	}
}
