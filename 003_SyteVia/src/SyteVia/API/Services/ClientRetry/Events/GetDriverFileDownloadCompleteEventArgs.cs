using System;
using SyteVia.API.Types;

namespace SyteVia.API.Services.ClientRetry.Events
{
	/// <summary>
	/// Handles the end of a GetDriverFileDownload call.
	/// </summary>
	public delegate void GetDriverFileDownloadCompleteEventHandler(object sender, GetDriverFileDownloadCompleteEventArgs e);

	/// <summary>
	/// The end of a GetDriverFileDownload call: the file record of the driver, or the error.
	/// </summary>
	public class GetDriverFileDownloadCompleteEventArgs : EventArgs
	{
		public GetDriverFileDownloadCompleteEventArgs(string driverGuid, FileDownload fileDownload, Exception exception, bool hasException)
		{
			DriverGuid = driverGuid;
			FileDownload = fileDownload;
			Exception = exception;
			HasException = hasException;
		}

		#region Properties
		public string DriverGuid { get; private set; }

		public FileDownload FileDownload { get; private set; }

		public Exception Exception { get; private set; }

		public bool HasException { get; private set; }
		#endregion
	}
}
