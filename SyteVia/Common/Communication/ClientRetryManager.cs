using System;
using System.Collections;
using System.Net;
using System.Windows.Forms;

namespace SyteVia.Common.Communication
{
	/// <summary>
	/// Decides on failed web calls: a connection failure is retried a few times, then the user is told
	/// and the error goes through.
	/// </summary>
	public class ClientRetryManager
	{
		/// <summary>How many times a failed call is repeated.</summary>
		public const int MaxRetryCount = 2;

		/// <summary>
		/// Maps a function name to the last failure count seen. The entry is removed once retries
		/// run out.
		/// </summary>
		private readonly Hashtable _retryTable = new Hashtable();

		public ClientRetryManager(string distributorName, string productName)
		{
			DistributorName = distributorName;
			ProductName = productName;
		}

		#region Properties
		public string DistributorName { get; private set; }

		public string ProductName { get; private set; }
		#endregion

		/// <summary>
		/// Forgets the retries made so far.
		/// </summary>
		public void ClearRetryTable()
		{
			_retryTable.Clear();
		}

		/// <summary>
		/// True for a failure to reach the server (not for an answer the server gave).
		/// </summary>
		public bool IsWebServiceException(Exception ex)
		{
			WebException webException = ex as WebException;
			if (webException == null)
				return false;
			// Only transport failures count. ProtocolError, an HTTP error answer, returns false,
			// so it is never retried.
			switch (webException.Status)
			{
				case WebExceptionStatus.ConnectFailure:
				case WebExceptionStatus.NameResolutionFailure:
				case WebExceptionStatus.ProxyNameResolutionFailure:
				case WebExceptionStatus.ConnectionClosed:
				case WebExceptionStatus.SendFailure:
				case WebExceptionStatus.ReceiveFailure:
				case WebExceptionStatus.Timeout:
					return true;
			}
			return false;
		}

		/// <summary>
		/// Repeats a call that could not reach the server, up to MaxRetryCount times per function;
		/// after that tells the user (when the program shows a window) and lets the error through.
		/// </summary>
		public void AutoRetryAndShowMessage(RetryEventArgs e)
		{
			if (!IsWebServiceException(e.Exception))
				return;
			// Keyed by method name, so two delegates to the same method share one entry.
			string functionName = e.RetryFunction.Method.Name;
			_retryTable[functionName] = e.RetryCount;
			// The first failure arrives as count 1 (see CommBase.OnRetry). With MaxRetryCount 2,
			// counts 1 and 2 retry, and count 3 gives up.
			if (e.RetryCount <= MaxRetryCount)
			{
				e.Retry();
				return;
			}
			_retryTable.Remove(functionName);
			// With no open window, as in a background run, no message is shown and the error is
			// left to the caller.
			if (Application.OpenForms.Count > 0)
			{
				MessageBox.Show(string.Format("{0} could not connect to the {1} server.{2}{2}Please check your internet connection and try again.{2}{2}{3}",
					ProductName, DistributorName, Environment.NewLine, e.Exception.Message),
					ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}
	}
}
