namespace SyteVia.API.Services.ClientRetry
{
	/// <summary>
	/// The retry manager of the SyteVia API service clients; it handles both RetryEventArgs kinds
	/// (the API one derives from the common one).
	/// </summary>
	public class ClientRetryManager : SyteVia.Common.Communication.ClientRetryManager
	{
		/// <summary>
		/// Adds nothing; both names go straight to the common manager.
		/// </summary>
		public ClientRetryManager(string distributorName, string productName)
			: base(distributorName, productName)
		{
		}
	}
}
