using System;
using SyteVia.API.Types;

namespace SyteVia.API.Services.ClientRetry.Events
{
	/// <summary>
	/// Handles the end of a GetDriverFileDownload call.
	/// </summary>
	public delegate void GetDriverFileDownloadCompleteEventHandler(object sender, GetDriverFileDownloadCompleteEventArgs e);

	/// <summary>
	/// The end of a GetDriverFileDownload call (SelroRexService raises it; no caller reads its data).
	/// </summary>
	public class GetDriverFileDownloadCompleteEventArgs : EventArgs
	{
		/// <summary>
		/// None of the arguments is kept; the event only tells a handler that the call ended.
		/// </summary>
		public GetDriverFileDownloadCompleteEventArgs(string driverGuid, FileDownload fileDownload, Exception exception, bool hasException)
		{
		}
	}
}
