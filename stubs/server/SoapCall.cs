// Stand-in for the vendor's web services: what a stand-in web method gets besides its request element.
using System.IO;
using System.Xml;

namespace SelroRex.StubServer
{
	/// <summary>
	/// One SOAP call: the data and state folders, and the SOAP headers to answer with.
	/// </summary>
	public class SoapCall
	{
		public SoapCall(string dataDir, string stateDir, string baseUrl)
		{
			DataDir = dataDir;
			StateDir = stateDir;
			BaseUrl = baseUrl;
		}

		/// <summary>The read-only data files (stubs/server/data).</summary>
		public string DataDir { get; private set; }

		/// <summary>The writable state folder given on the command line.</summary>
		public string StateDir { get; private set; }

		/// <summary>The server's own address, http://127.0.0.1:&lt;port&gt;/.</summary>
		public string BaseUrl { get; private set; }

		/// <summary>XML put into soap:Header of the answer (e.g. a KeyFaultHeader).</summary>
		public string OutHeaders { get; set; }

		/// <summary>
		/// The first descendant of <paramref name="parent"/> with this local name (any namespace), or null.
		/// </summary>
		public static XmlElement Child(XmlElement parent, string localName)
		{
			foreach (XmlNode node in parent.GetElementsByTagName("*"))
				if (node.LocalName == localName)
					return (XmlElement)node;
			return null;
		}

		/// <summary>
		/// The text of the first descendant with this local name (any namespace), or null.
		/// </summary>
		public static string Text(XmlElement parent, string localName)
		{
			XmlElement child = Child(parent, localName);
			return child == null ? null : child.InnerText;
		}

		/// <summary>The full path of a data file.</summary>
		public string Data(string fileName)
		{
			return Path.Combine(DataDir, fileName);
		}

		/// <summary>The full path of a state file.</summary>
		public string State(string fileName)
		{
			return Path.Combine(StateDir, fileName);
		}
	}
}
