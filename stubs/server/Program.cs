// Stand-in for the vendor's web services (they cannot be had): one HttpListener on 127.0.0.1 that answers
// the SOAP calls of the client's proxies (methods of the partial class StubServices), serves the files
// under data/www, answers GETs under /facebook/ (FacebookService.cs) and records every other GET (tracking hits)
// in <stateDir>/hits.log.
// Usage: SelroRex.StubServer.exe <port> <stateDir> [dataDir]
// dataDir defaults to the first folder named "data" found walking up from the exe's folder (stubs/server/data).
using System;
using System.IO;
using System.Net;
using System.Reflection;
using System.Security;
using System.Text;
using System.Xml;

namespace SelroRex.StubServer
{
	/// <summary>
	/// The stand-in server's entry point and request loop.
	/// </summary>
	internal static class Program
	{
		private const string Ns = "http://api.sytevia.types/2010/9";

		private static int Main(string[] args)
		{
			if (args.Length < 2)
			{
				Console.Error.WriteLine("usage: SelroRex.StubServer.exe <port> <stateDir> [dataDir]");
				return 2;
			}
			string url = "http://127.0.0.1:" + args[0] + "/";
			string stateDir = Path.GetFullPath(args[1]);
			Directory.CreateDirectory(stateDir);
			string dataDir = args.Length > 2 ? Path.GetFullPath(args[2]) : FindDataDir();
			HttpListener listener = new HttpListener();
			listener.Prefixes.Add(url);
			listener.Start();
			Console.WriteLine("listening on " + url);
			while (true)
			{
				HttpListenerContext context = listener.GetContext();
				try
				{
					Handle(context, url, dataDir, stateDir);
				}
				catch (Exception ex)
				{
					Console.Error.WriteLine(ex);
				}
				finally
				{
					context.Response.Close();
				}
			}
		}

		/// <summary>
		/// Walks up from the exe's folder to the first folder holding "data".
		/// </summary>
		private static string FindDataDir()
		{
			for (DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); dir != null; dir = dir.Parent)
			{
				string data = Path.Combine(dir.FullName, "data");
				if (Directory.Exists(data))
					return data;
			}
			throw new DirectoryNotFoundException("no data folder above " + AppDomain.CurrentDomain.BaseDirectory);
		}

		private static void Handle(HttpListenerContext context, string url, string dataDir, string stateDir)
		{
			HttpListenerRequest request = context.Request;
			if (request.HttpMethod == "POST")
			{
				int status;
				string answer = Dispatch(request.InputStream, new SoapCall(dataDir, stateDir, url), out status);
				Write(context.Response, status, "text/xml; charset=utf-8", Encoding.UTF8.GetBytes(answer));
				return;
			}
			if (request.Url.AbsolutePath.StartsWith("/facebook/"))
			{
				FacebookService.Answer(context, dataDir);
				return;
			}
			string file = Path.Combine(Path.Combine(dataDir, "www"), Uri.UnescapeDataString(request.Url.AbsolutePath).TrimStart('/'));
			if (File.Exists(file))
			{
				Write(context.Response, 200, "application/octet-stream", File.ReadAllBytes(file));
				return;
			}
			lock (typeof(Program))
				File.AppendAllText(Path.Combine(stateDir, "hits.log"), request.HttpMethod + " " + request.RawUrl + Environment.NewLine);
			Write(context.Response, 200, "text/plain", new byte[0]);
		}

		/// <summary>
		/// Calls StubServices.&lt;first element of soap:Body&gt; and wraps its result (or its exception) in an envelope.
		/// </summary>
		private static string Dispatch(Stream input, SoapCall call, out int status)
		{
			string name = "?";
			try
			{
				XmlDocument doc = new XmlDocument();
				doc.Load(input);
				XmlElement body = SoapCall.Child(doc.DocumentElement, "Body");
				XmlElement method = null;
				foreach (XmlNode node in body.ChildNodes)
					if (node is XmlElement) { method = (XmlElement)node; break; }
				name = method.LocalName;
				MethodInfo target = typeof(StubServices).GetMethod(name, BindingFlags.Public | BindingFlags.Static);
				if (target == null)
					throw new NotSupportedException("The stand-in server has no method " + name);
				string result;
				try
				{
					result = (string)target.Invoke(null, new object[] { method, call });
				}
				catch (TargetInvocationException ex)
				{
					throw ex.InnerException;
				}
				status = 200;
				return "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Header>"
					+ call.OutHeaders + "</soap:Header><soap:Body><" + name + "Response xmlns=\"" + Ns + "\">"
					+ (result == null ? "" : "<" + name + "Result>" + result + "</" + name + "Result>")
					+ "</" + name + "Response></soap:Body></soap:Envelope>";
			}
			catch (Exception ex)
			{
				Console.Error.WriteLine(name + ": " + ex);
				status = 500;
				return "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body><soap:Fault>"
					+ "<faultcode>soap:Server</faultcode><faultstring>" + SecurityElement.Escape(ex.Message) + "</faultstring></soap:Fault></soap:Body></soap:Envelope>";
			}
		}

		internal static void Write(HttpListenerResponse response, int status, string contentType, byte[] content)
		{
			response.StatusCode = status;
			response.ContentType = contentType;
			response.ContentLength64 = content.Length;
			response.OutputStream.Write(content, 0, content.Length);
		}
	}

	/// <summary>
	/// The web methods of the stand-in: each service area adds its own part
	/// (public static string &lt;Method&gt;(XmlElement request, SoapCall call)).
	/// </summary>
	public static partial class StubServices
	{
	}
}
