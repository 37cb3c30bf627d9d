namespace SyteVia.API.Services.Messages
{
	/// <summary>
	/// Base of the API request messages (the API key and the caller's user and machine tokens are not read by any caller).
	/// </summary>
	public class APIMessageRequest
	{
		public APIMessageRequest() { }
		/// <summary>
		/// The constructors keep none of their arguments; only Id is stored.
		/// </summary>
		public APIMessageRequest(string apiKey) { }
		public APIMessageRequest(string apiKey, string userToken, string machineToken) { }
	}

	/// <summary>
	/// A request about one item, named by its Id.
	/// </summary>
	public class IdentifierRequest : APIMessageRequest
	{
		public IdentifierRequest() { }
		/// <summary>
		/// Id is set after the base constructor runs, and the base stores nothing.
		/// </summary>
		public IdentifierRequest(string apiKey, string id) : base(apiKey) { Id = id; }
		public IdentifierRequest(string apiKey, string userToken, string machineToken, string id) : base(apiKey, userToken, machineToken) { Id = id; }

		public string Id { get; set; }
	}
}
