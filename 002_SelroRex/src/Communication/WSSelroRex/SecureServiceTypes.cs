using System;
using System.Xml.Serialization;

// Message and enum types of the SOAP service contract named by Reference.cs and WebServiceReference.cs
// (the request types SelroRexService fills; the others as InstallNorton's WSSelroRex.cs declares them, or empty).
namespace SelroRex.Communication.WSSelroRex
{
	#region Requests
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
		[XmlElement(IsNullable = true)]
		public DateTime? Expires { get; set; }
		public string FirstName { get; set; }
		public string LastName { get; set; }
		public string Gender { get; set; }
	}

	[XmlType(Namespace = "http://api.sytevia.types/2010/9")]
	public class SearchManProdModRequest : APIMessageRequest
	{
		[XmlElement(IsNullable = true)]
		public int? ManufacturerID { get; set; }
		[XmlElement(IsNullable = true)]
		public int? ProductLineID { get; set; }
		public string ModelFullName { get; set; }
		public string FullTextSearch { get; set; }
	}

	[XmlType(Namespace = "http://api.sytevia.types/2010/9")]
	public class MachineHeuristicsRequest : APIMessageRequest
	{
		public string ManufacturerName { get; set; }
		public string ModelName { get; set; }
	}

	[XmlType(Namespace = "http://api.sytevia.types/2010/9")]
	public class MachineDataRequest : APIMessageRequest
	{
		public MachineData MachineData { get; set; }
	}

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
	public enum OperatingSystems { Unknown, Win2000, Win2000_x64, WinXP, WinXP_x64, Win2003, Win2003_x64, Vista, Vista_x64, Win7, Win7_x64, Win2008, Win2008_x64, Win2008R2, Win2008R2_x64, AllOperatingSystems }

	[XmlType(Namespace = "http://api.sytevia.types/2010/9")]
	public enum ManProdModTypes { Manufacturer, ProductLine, Model }

	[XmlType(Namespace = "http://api.sytevia.types/2010/9")]
	public enum MatchTypes { None, Model, ProductLine, Manufacturer }

	[XmlType(Namespace = "http://api.sytevia.types/2010/9")]
	public enum IntelligenceTypes { None, OEM, MB }
	#endregion
}
