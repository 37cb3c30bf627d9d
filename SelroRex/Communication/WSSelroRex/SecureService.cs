/*
 * Calls the operations of one SOAP service over HTTP as document/literal wrapped calls. Each
 * public method hands its arguments to the base class's Invoke under the operation name and casts
 * the first element of the returned array to its own return type. Every operation declares an
 * outbound header, so after a call the base class writes any key fault the response carries into
 * KeyFaultHeaderValue. That value is shared by all calls made on the same instance.
 */
using System.ComponentModel;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using SelroRex.Services;

namespace SelroRex.Communication.WSSelroRex
{
	/// <summary>
	/// SOAP client of the SelroRex secure service (registration, sign-in, downloads, logging).
	/// Its Url comes from the setting SelroRex_Communication_WSSelroRex_SecureService.
	/// </summary>
	[DesignerCategory("code")]
	[WebServiceBinding(Name = "SecureServiceSoap", Namespace = Ns)]
	public class SecureService : SoapHttpClientProtocol
	{
		/// <summary>
		/// This string is the binding namespace, the prefix of each SOAPAction, and the request and
		/// response namespace. The message types are mapped to the same string, so the two must
		/// change together.
		/// </summary>
		private const string Ns = "http://api.sytevia.types/2010/9";

		public SecureService()
		{
			// The address is copied at construction, so a setting changed later reaches only new
			// instances.
			Url = Properties.Settings.Default.SelroRex_Communication_WSSelroRex_SecureService;
		}

		/// <summary>
		/// The key fault the server sent with the last answer (null when none).
		/// </summary>
		public KeyFaultHeader KeyFaultHeaderValue { get; set; }

		#region Web Methods
		/// <summary>
		/// The string must match the property's name exactly; Out means the header is only read
		/// from the response and never sent.
		/// </summary>
		[SoapHeader("KeyFaultHeaderValue", Direction = SoapHeaderDirection.Out)]
		[SoapDocumentMethod(Ns + "/AuthenticateUser", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public string AuthenticateUser(AuthenticateUserRequest request)
		{
			// Invoke returns the response values as an array with the return value first. A SOAP
			// fault from the server surfaces as a SoapException instead.
			return (string)Invoke("AuthenticateUser", new object[] { request })[0];
		}

		[SoapHeader("KeyFaultHeaderValue", Direction = SoapHeaderDirection.Out)]
		[SoapDocumentMethod(Ns + "/ValidateRegistrationKey", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public bool ValidateRegistrationKey(APIMessageRequest request)
		{
			return (bool)Invoke("ValidateRegistrationKey", new object[] { request })[0];
		}

		[SoapHeader("KeyFaultHeaderValue", Direction = SoapHeaderDirection.Out)]
		[SoapDocumentMethod(Ns + "/ValidateDownloadCount", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public bool ValidateDownloadCount(IdentifierRequest request)
		{
			return (bool)Invoke("ValidateDownloadCount", new object[] { request })[0];
		}

		[SoapHeader("KeyFaultHeaderValue", Direction = SoapHeaderDirection.Out)]
		[SoapDocumentMethod(Ns + "/DownloadComplete", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public bool DownloadComplete(IdentifierRequest request)
		{
			return (bool)Invoke("DownloadComplete", new object[] { request })[0];
		}

		[SoapHeader("KeyFaultHeaderValue", Direction = SoapHeaderDirection.Out)]
		[SoapDocumentMethod(Ns + "/GetDriverFileDownload", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public string GetDriverFileDownload(FileDownloadRequest request)
		{
			return (string)Invoke("GetDriverFileDownload", new object[] { request })[0];
		}

		[SoapHeader("KeyFaultHeaderValue", Direction = SoapHeaderDirection.Out)]
		[SoapDocumentMethod(Ns + "/WriteLogEntry", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public void WriteLogEntry(string apiKey, string userToken, string machineToken, string logEntry)
		{
			// The four strings go as separate child elements in parameter order rather than in a
			// request object, and no value comes back.
			Invoke("WriteLogEntry", new object[] { apiKey, userToken, machineToken, logEntry });
		}

		[SoapHeader("KeyFaultHeaderValue", Direction = SoapHeaderDirection.Out)]
		[SoapDocumentMethod(Ns + "/FacebookConnect", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public string FacebookConnect(FacebookConnectRequest request)
		{
			return (string)Invoke("FacebookConnect", new object[] { request })[0];
		}
		#endregion

		/// <summary>
		/// Cancels the asynchronous call of this user state.
		/// </summary>
		public new void CancelAsync(object userState)
		{
			// Makes the base class's protected cancel reachable from outside, forwarding the user
			// state unchanged.
			base.CancelAsync(userState);
		}
	}
}
