// Stand-in for Facebook's login dialog and Graph API (asked by the client's stand-in Facebook SDK, stubs/Facebook):
// GET /facebook/dialog/oauth shows a login form; /facebook/login signs in against data/accounts.xml (e-mail and
// password) and redirects to redirect_uri with the account's facebookAccessToken in the fragment, or with an error
// in the query; /facebook/me answers the account of an access token as JSON (id, email).
using System;
using System.Net;
using System.Security;
using System.Text;
using System.Xml;

namespace SelroRex.StubServer
{
	/// <summary>
	/// The GET requests under /facebook/.
	/// </summary>
	internal static class FacebookService
	{
		public static void Answer(HttpListenerContext context, string dataDir)
		{
			var query = context.Request.QueryString;
			string redirect = query["redirect_uri"];
			switch (context.Request.Url.AbsolutePath)
			{
				// Any client_id, scope or state is ignored here; Facebook's dialog refuses a
				// request that has no valid client_id.
				case "/facebook/dialog/oauth":
					Write(context.Response, 200, "text/html", "<html><body><h3>Facebook</h3><form action=\"/facebook/login\" method=\"get\">"
						+ "<input type=\"hidden\" name=\"redirect_uri\" value=\"" + SecurityElement.Escape(redirect) + "\"/>"
						+ "Email <input name=\"email\"/><br/>Password <input type=\"password\" name=\"pass\"/><br/>"
						+ "<input type=\"submit\" value=\"Log In\"/></form></body></html>");
					return;
				case "/facebook/login":
					XmlElement account = StubServices.Account(dataDir, a => string.Equals(a.GetAttribute("email"), query["email"], StringComparison.OrdinalIgnoreCase)
						&& a.GetAttribute("password") == query["pass"]);
					context.Response.Redirect(redirect + (account != null
						? "#access_token=" + Uri.EscapeDataString(account.GetAttribute("facebookAccessToken")) + "&expires_in=0"
						: "?error=access_denied&error_description=" + Uri.EscapeDataString("The email or password is wrong.")));
					return;
				case "/facebook/me":
					account = StubServices.Account(dataDir, a => a.GetAttribute("facebookAccessToken") == (query["access_token"] ?? ""));
					if (account == null)
						Write(context.Response, 400, "application/json", "{\"error\":{\"message\":\"Invalid OAuth access token.\",\"type\":\"OAuthException\"}}");
					else
						Write(context.Response, 200, "application/json", "{\"id\":\"" + Json(account.GetAttribute("facebookUserID"))
							+ "\",\"email\":\"" + Json(account.GetAttribute("email")) + "\"}");
					return;
				default:
					Write(context.Response, 404, "text/plain", "");
					return;
			}
		}

		private static string Json(string value)
		{
			return value.Replace("\\", "\\\\").Replace("\"", "\\\"");
		}

		private static void Write(HttpListenerResponse response, int status, string contentType, string content)
		{
			Program.Write(response, status, contentType + "; charset=utf-8", Encoding.UTF8.GetBytes(content));
		}
	}
}
