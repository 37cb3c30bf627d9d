using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace SyteVia.Common.Communication
{
	/// <summary>
	/// Base of the web service clients: counts the failures of each call and offers them for a retry.
	/// </summary>
	public class CommBase : Component
	{
		/// <summary>
		/// Keyed by delegate type, not instance, so all calls of one delegate type share a count
		/// until InitializeRetryCount resets it.
		/// </summary>
		private readonly Dictionary<Type, int> _retryCounts = new Dictionary<Type, int>();

		/// <summary>
		/// Raised when a call failed; a handler may call it again (RetryEventArgs.Retry).
		/// </summary>
		public event RetryEventHandler Retry;

		/// <summary>
		/// Starts the failure count of a function (its delegate type) again.
		/// </summary>
		protected void InitializeRetryCount(Type functionType)
		{
			_retryCounts.Remove(functionType);
		}

		/// <summary>
		/// Counts the failure of <paramref name="function"/> and raises Retry.
		/// </summary>
		protected RetryEventArgs OnRetry(Delegate function, bool isAsync, ArrayList args, Exception ex)
		{
			int count;
			// TryGetValue leaves count at 0 when the type is absent, so the first failure is
			// reported as 1.
			_retryCounts.TryGetValue(function.GetType(), out count);
			_retryCounts[function.GetType()] = ++count;
			RetryEventArgs e = new RetryEventArgs(function, args, ex, count);
			if (Retry != null)
				Retry(this, e);
			return e;
		}
	}
}
