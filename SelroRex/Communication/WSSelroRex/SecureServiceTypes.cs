/*
 * Maps the service's request and response messages and its enums to XML in one namespace for the
 * XML serializer. The request types form one inheritance chain: every request carries a header and
 * an API key, the types built on IdentifierRequest add an Id, and the three leaf types add their
 * own fields. When serialized, base-type members come before derived ones. A sign-in request is
 * therefore written as header, key, Id, Email, Password.
 */
using System;
using System.Xml.Serialization;

// Message and enum types of the SOAP service contract named by Reference.cs and WebServiceReference.cs
// (the request types SelroRexService fills; the others empty: nothing uses their members).
namespace SelroRex.Communication.WSSelroRex
{
	#region Requests
	/// <summary>
	/// This namespace must equal the one the client proxy declares for its operations; otherwise
	/// the elements are written in a different namespace from the one the operations expect.
	/// </summary>
	[XmlType(Namespace = "http://api.sytevia.types/2010/9")]
	public class APIMessageRequest : APIMessageBase
	{
		public APIMessageRequestHeader RequestHeader { get; set; }
		public string APIKey { get; set; }
	}

	[XmlType(Namespace = "http://api.sytevia.types/2010/9")]
	public class IdentifierRequest : APIMessageRequest
	{
		public string Id { get; set; }
	}

	[XmlType(Namespace = "http://api.sytevia.types/2010/9")]
	public class FileDownloadRequest : IdentifierRequest
	{
		/// <summary>
		/// A plain bool is always written, so a request that never sets it sends false.
		/// </summary>
		public bool InsertDownloadRecord { get; set; }
	}

	[XmlType(Namespace = "http://api.sytevia.types/2010/9")]
	public class AuthenticateUserRequest : IdentifierRequest
	{
		public string Email { get; set; }
		public string Password { get; set; }
	}

	[XmlType(Namespace = "http://api.sytevia.types/2010/9")]
	public class FacebookConnectRequest : IdentifierRequest
	{
		public string Email { get; set; }
		public string FacebookUserID { get; set; }
		public string AccessToken { get; set; }
		/// <summary>
		/// With IsNullable, a null Expires is written as an empty element marked xsi:nil rather
		/// than left out.
		/// </summary>
		[XmlElement(IsNullable = true)]
		public DateTime? Expires { get; set; }
		public string FirstName { get; set; }
		public string LastName { get; set; }
		public string Gender { get; set; }
	}

	/// <summary>
	/// Types here and below with no members of their own serialize only what they inherit from
	/// their base type.
	/// </summary>
	[XmlType(Namespace = "http://api.sytevia.types/2010/9")]
	public class SearchManProdModRequest : APIMessageRequest { }

	[XmlType(Namespace = "http://api.sytevia.types/2010/9")]
	public class MachineHeuristicsRequest : APIMessageRequest { }

	[XmlType(Namespace = "http://api.sytevia.types/2010/9")]
	public class MachineDataRequest : APIMessageRequest { }

	[XmlType(Namespace = "http://api.sytevia.types/2010/9")]
	public class WhiteLabelMetaDataRequest : APIMessageRequest { }
	#endregion

	#region Responses
	[XmlType(Namespace = "http://api.sytevia.types/2010/9")]
	public class ManProdModCollectionResponse : APIMessageResponse { }

	[XmlType(Namespace = "http://api.sytevia.types/2010/9")]
	public class ManufacturerCollectionResponse : APIMessageResponse { }

	[XmlType(Namespace = "http://api.sytevia.types/2010/9")]
	public class ModelCollectionResponse : APIMessageResponse { }

	[XmlType(Namespace = "http://api.sytevia.types/2010/9")]
	public class ProductLineCollectionResponse : APIMessageResponse { }

	[XmlType(Namespace = "http://api.sytevia.types/2010/9")]
	public class IdentifierResponse : APIMessageResponse { }

	[XmlType(Namespace = "http://api.sytevia.types/2010/9")]
	public class FileDownloadResponse : APIMessageResponse { }

	[XmlType(Namespace = "http://api.sytevia.types/2010/9")]
	public class MachineDataResponse : APIMessageResponse { }

	[XmlType(Namespace = "http://api.sytevia.types/2010/9")]
	public class MachineHeuristicsResponse : APIMessageResponse { }

	[XmlType(Namespace = "http://api.sytevia.types/2010/9")]
	public class APIMessageResponseHeader { }

	[XmlType(Namespace = "http://api.sytevia.types/2010/9")]
	public class WhiteLabelMetaData { }
	#endregion

	#region Enums
	[XmlType(Namespace = "http://api.sytevia.types/2010/9")]
	public enum OperatingSystems { }

	[XmlType(Namespace = "http://api.sytevia.types/2010/9")]
	public enum ManProdModTypes { }

	[XmlType(Namespace = "http://api.sytevia.types/2010/9")]
	public enum MatchTypes { }

	[XmlType(Namespace = "http://api.sytevia.types/2010/9")]
	public enum IntelligenceTypes { }
	#endregion
}
