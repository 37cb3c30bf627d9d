using System;
using System.Collections;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace SyteVia.Common.Communication
{
	/// <summary>
	/// Handles a failed web call that may be retried.
	/// </summary>
	public delegate void RetryEventHandler(object sender, RetryEventArgs e);

	/// <summary>
	/// A failed web call: the function and arguments to call it again with, and the error.
	/// </summary>
	public class RetryEventArgs : EventArgs
	{
		public RetryEventArgs(Delegate retryFunction, ArrayList arguments, Exception exception, int retryCount)
		{
			RetryFunction = retryFunction;
			Arguments = arguments;
			Exception = exception;
			RetryCount = retryCount;
		}

		#region Properties
		/// <summary>The function that failed.</summary>
		public Delegate RetryFunction { get; private set; }

		/// <summary>Its arguments.</summary>
		public ArrayList Arguments { get; private set; }

		/// <summary>The error of the failed call.</summary>
		public Exception Exception { get; private set; }

		/// <summary>How many times this call has failed so far.</summary>
		public int RetryCount { get; private set; }

		/// <summary>True when a handler has called the function again.</summary>
		public bool RetryFunctionCalled { get; private set; }

		/// <summary>What the repeated call returned.</summary>
		public object RetryFunctionReturnValue { get; private set; }
		#endregion

		/// <summary>
		/// Calls the function again; an error of that call is thrown as it is.
		/// </summary>
		public void Retry()
		{
			try
			{
				// Arguments must match the delegate's parameters. Otherwise DynamicInvoke throws
				// directly, and that error is not unwrapped below.
				RetryFunctionReturnValue = RetryFunction.DynamicInvoke(Arguments.ToArray());
			}
			catch (TargetInvocationException ex)
			{
				// Rethrows the inner error with its stack trace kept, so callers see the real
				// failure and not TargetInvocationException.
				ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
			}
			// Not reached when the call throws, so RetryFunctionCalled then stays false.
			RetryFunctionCalled = true;
		}
	}
}
