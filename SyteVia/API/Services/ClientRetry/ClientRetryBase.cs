using System;
using System.Collections;
using System.Web.Services.Protocols;
using SyteVia.Common;
using SyteVia.Common.Communication;
using RetryEventArgs = SyteVia.API.Common.Communication.RetryEventArgs;

namespace SyteVia.API.Services.ClientRetry
{
    /// <summary>
    /// Base of the SyteVia API service clients: calls the SOAP proxy and offers a failed call for a retry
    /// (Retry event, with the API's RetryEventArgs).
    /// </summary>
    public abstract class ClientRetryBase<TProxy> : CommBase where TProxy : SoapHttpClientProtocol, new()
    {
        #region Fields
        /// <summary>The SOAP proxy (its Url comes from SyteVia.API.Properties.Settings).</summary>
        protected readonly TProxy Proxy = new TProxy();
        #endregion

        #region Events
        /// <summary>
        /// Raised when a call failed; a handler may call it again (RetryEventArgs.Retry).
        /// </summary>
        public new event EventHandler<RetryEventArgs> Retry;
        #endregion

        #region Protected methods
        /// <summary>
        /// Counts the failure of <paramref name="function"/> and raises Retry.
        /// </summary>
        protected new RetryEventArgs OnRetry(Delegate function, bool isAsync, ArrayList args, Exception ex)
        {
            // The base call keeps the failure count; its RetryCount is copied into the API
            // arguments so a handler sees how many times this function has failed so far.
            RetryEventArgs e = new RetryEventArgs(function, args, ex, base.OnRetry(function, isAsync, args, ex).RetryCount);
            // With no handler attached the arguments come back as they were built.
            if (Retry != null)
                Retry(this, e);
            return e;
        }

        /// <summary>
        /// Makes a call; when it fails, offers it for a retry (<paramref name="function"/> with <paramref name="args"/>)
        /// and returns what the retry returned, else throws the error.
        /// </summary>
        protected object Call(Delegate function, Func<object> call, params object[] args)
        {
            try
            {
                object result = call();
                // A success resets the count, so a later failure starts from the beginning. The
                // count is keyed by the delegate's type, so each wrapped method counts on its own.
                InitializeRetryCount(function.GetType());
                return result;
            }
            catch (Exception ex)
            {
                // The service address is attached to the error before any handler sees it.
                ExceptionUtility.SetExceptionData(ex, "URI", new Uri(Proxy.Url));
                RetryEventArgs e = OnRetry(function, false, new ArrayList(args), ex);
                // The delegate points at the public client method, so a retry goes through Call
                // again and can fail and be offered again.
                if (e.RetryFunctionCalled)
                    return e.RetryFunctionReturnValue;
                // Reset before rethrowing so the next call starts a fresh count; "throw;" keeps
                // the original stack trace.
                InitializeRetryCount(function.GetType());
                throw;
            }
        }

        /// <summary>
        /// Disposes the proxy.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The proxy is released only on an explicit Dispose, not from a finalizer.
            if (disposing)
                Proxy.Dispose();
            base.Dispose(disposing);
        }
        #endregion
    }
}
