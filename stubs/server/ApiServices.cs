// Stand-in for the vendor's SyteVia API web services (manufacturer, driver and ping services): machine
// heuristics and the manufacturer / product line / model lists from data/catalog.xml, and for a scanned
// machine the devices whose hardware ID has a newer driver in the catalog's driver list.
using System;
using System.Globalization;
using System.Security;
using System.Text;
using System.Xml;

namespace SelroRex.StubServer
{
	public static partial class StubServices
	{
		/// <summary>
		/// Matches manufacturer and model against the catalog: Full when both are known, Partial when only the
		/// manufacturer is (with the product line whose name the model starts with, else an empty one), else NoMatch.
		/// </summary>
		public static string GetMachineHeuristics(XmlElement request, SoapCall call)
		{
			string manufacturer = (SoapCall.Text(request, "manufacturer") ?? "").Trim();
			string model = (SoapCall.Text(request, "model") ?? "").Trim();
			StringBuilder answer = new StringBuilder();
			XmlElement catalog = Catalog(call);
			XmlElement man = Find(catalog, "manufacturer", "name", manufacturer);
			XmlElement line = null, mod = null;
			foreach (XmlElement l in (man ?? catalog).SelectNodes("productLine"))
			{
				if ((mod = Find(l, "model", "name", model)) != null)
				{
					line = l;
					break;
				}
				if (line == null && model.StartsWith(l.GetAttribute("name"), StringComparison.OrdinalIgnoreCase))
					line = l;
			}
			answer.Append(Element("MatchType", man == null ? "NoMatch" : mod == null ? "Partial" : "Full"));
			if (man != null)
			{
				answer.Append(Data("ManufacturerData", man, false));
				answer.Append(line == null ? "<ProductLineData><Key>0</Key><IsLaptop>false</IsLaptop></ProductLineData>" : Data("ProductLineData", line, IsLaptop(line)));
			}
			if (mod != null)
				answer.Append(Data("ModelData", mod, IsLaptop(line)));
			return answer.ToString();
		}

		/// <summary>The catalog's manufacturers.</summary>
		public static string GetManufacturers(XmlElement request, SoapCall call)
		{
			return List(Catalog(call).SelectNodes("manufacturer"));
		}

		/// <summary>The product lines of the manufacturer with the ID asked for.</summary>
		public static string GetProductLines(XmlElement request, SoapCall call)
		{
			return List(Catalog(call).SelectNodes("manufacturer[@id='" + XmlConvert.ToInt32(SoapCall.Text(request, "manufacturerID")) + "']/productLine"));
		}

		/// <summary>The models of the product line with the ID asked for.</summary>
		public static string GetModels(XmlElement request, SoapCall call)
		{
			return List(Catalog(call).SelectNodes("manufacturer/productLine[@id='" + XmlConvert.ToInt32(SoapCall.Text(request, "productLineID")) + "']/model"));
		}

		/// <summary>
		/// Returns the machine sent, each device whose hardware ID has a catalog driver newer than the installed
		/// one (by date, then version) marked with that driver (DriverUpdateValues).
		/// </summary>
		public static string GetDriverUpdates(XmlElement request, SoapCall call)
		{
			XmlElement machine = SoapCall.Child(request, "machine");
			if (machine == null)
				return null;
			XmlNodeList drivers = Catalog(call).SelectNodes("driver");
			foreach (XmlElement device in machine.SelectNodes("*[local-name()='Devices']/*"))
			{
				XmlElement newest = null;
				foreach (XmlElement id in device.SelectNodes("*[local-name()='HardwareIDs']/*"))
				{
					foreach (XmlElement driver in drivers)
						if (string.Equals(driver.GetAttribute("hardwareId"), id.InnerText, StringComparison.OrdinalIgnoreCase)
							&& (newest == null || IsNewer(driver, newest.GetAttribute("date"), newest.GetAttribute("version"))))
							newest = driver;
					if (newest != null)
						break;
				}
				XmlElement old = SoapCall.Child(device, "DriverUpdateValues");
				if (old != null)
					device.RemoveChild(old);
				if (newest == null || !IsNewer(newest, SoapCall.Text(device, "DriverDate"), SoapCall.Text(device, "DriverVersion")))
					continue;
				XmlElement update = Append(device, "DriverUpdateValues", null);
				Append(update, "DriverGuid", newest.GetAttribute("guid"));
				Append(update, "Description", newest.GetAttribute("description"));
				Append(update, "DriverVersion", newest.GetAttribute("version"));
				Append(update, "DriverDate", newest.GetAttribute("date") + "T00:00:00");
			}
			return machine.InnerXml;
		}

		/// <summary>The ping service answers.</summary>
		public static string Ping(XmlElement request, SoapCall call)
		{
			return "true";
		}

		#region Helpers

		private static XmlElement Catalog(SoapCall call)
		{
			XmlDocument catalog = new XmlDocument();
			catalog.Load(call.Data("catalog.xml"));
			return catalog.DocumentElement;
		}

		/// <summary>The child element whose attribute equals the value (case-insensitive), or null.</summary>
		private static XmlElement Find(XmlElement parent, string name, string attribute, string value)
		{
			foreach (XmlElement e in parent.SelectNodes(name))
				if (value.Length > 0 && string.Equals(e.GetAttribute(attribute), value, StringComparison.OrdinalIgnoreCase))
					return e;
			return null;
		}

		private static bool IsLaptop(XmlElement productLine)
		{
			return productLine != null && productLine.GetAttribute("isLaptop") == "true";
		}

		/// <summary>Appends a child element in the parent's namespace.</summary>
		private static XmlElement Append(XmlElement parent, string name, string text)
		{
			XmlElement child = (XmlElement)parent.AppendChild(parent.OwnerDocument.CreateElement(name, parent.NamespaceURI));
			if (text != null)
				child.InnerText = text;
			return child;
		}

		private static string Element(string name, string value)
		{
			return "<" + name + ">" + SecurityElement.Escape(value) + "</" + name + ">";
		}

		/// <summary>A catalog entry as a MachineHeuristicsData element.</summary>
		private static string Data(string name, XmlElement entry, bool isLaptop)
		{
			return "<" + name + ">" + Element("Key", entry.GetAttribute("id")) + Element("Value", entry.GetAttribute("name"))
				+ Element("IsLaptop", isLaptop ? "true" : "false") + "</" + name + ">";
		}

		private static string List(XmlNodeList entries)
		{
			StringBuilder list = new StringBuilder();
			foreach (XmlElement entry in entries)
				list.Append(Data("MachineHeuristicsData", entry, IsLaptop(entry.LocalName == "model" ? (XmlElement)entry.ParentNode : entry)));
			return list.ToString();
		}

		/// <summary>
		/// True when the catalog driver is newer than the given date (M-d-yyyy, M/d/yyyy or yyyy-MM-dd; none: oldest)
		/// and version: by date, then by version.
		/// </summary>
		private static bool IsNewer(XmlElement driver, string date, string version)
		{
			DateTime driverDate = DateTime.ParseExact(driver.GetAttribute("date"), "yyyy-MM-dd", CultureInfo.InvariantCulture);
			DateTime installed;
			if (!DateTime.TryParseExact((date ?? "").Trim(), new[] { "M-d-yyyy", "M/d/yyyy", "yyyy-MM-dd" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out installed))
				installed = DateTime.MinValue;
			if (driverDate != installed.Date)
				return driverDate > installed.Date;
			Version driverVersion, installedVersion;
			if (!Version.TryParse(driver.GetAttribute("version"), out driverVersion))
				return false;
			return !Version.TryParse((version ?? "").Trim(), out installedVersion) || driverVersion > installedVersion;
		}

		#endregion
	}
}
