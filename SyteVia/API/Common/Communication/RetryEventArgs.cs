using System;
using System.Collections;

namespace SyteVia.API.Common.Communication
{
	/// <summary>
	/// A failed call of a SyteVia API service that may be retried.
	/// </summary>
	public class RetryEventArgs : SyteVia.Common.Communication.RetryEventArgs
	{
		/// <summary>
		/// Passes all four values to the base unchanged; this type adds no state or behaviour of
		/// its own.
		/// </summary>
		public RetryEventArgs(Delegate retryFunction, ArrayList arguments, Exception exception, int retryCount)
			: base(retryFunction, arguments, exception, retryCount)
		{
		}
	}
}
