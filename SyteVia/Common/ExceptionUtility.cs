using System;
using System.Collections.Generic;
using System.Configuration;
using System.Reflection;
using System.Text;
using SyteVia.Common.Logging;
using SyteVia.DriverDetective.ExceptionLogging;
using SyteVia.DriverDetective.ExceptionLogging.CustomExceptions;

namespace SyteVia.Common
{
    /// <summary>
    /// These are utility methods for Exceptions
    /// </summary>
    public static class ExceptionUtility
    {
        /// <summary>
        /// This returns a string that details the specified exception
        /// </summary>
        public static string GetExceptionString(Exception ex)
        {
            return GetExceptionString(ex, 0);
        }
        /// <summary>
        /// This returns a string that details the specified exception
        /// </summary>
        private static string GetExceptionString(Exception ex, int depth)
        {
            if (ex == null)
            {
                return string.Empty;
            }

            StringBuilder sb = new StringBuilder();

            // Any failure while formatting is swallowed and the text built so far is returned, so
            // describing an exception never throws a new one.
            try
            {
                sb.AppendLine();
                sb.AppendLine(string.Format("{0}Exception Type:        {1}", new string('\t', depth), ex.GetType().Name));
                sb.AppendLine(string.Format("{0}Exception Message:     {1}", new string('\t', depth), ex.Message));
                sb.AppendLine(string.Format("{0}Exception Source:      {1}", new string('\t', depth), ex.Source));
                sb.AppendLine(string.Format("{0}Exception Stack Trace: {1}", new string('\t', depth), ex.StackTrace));
                sb.AppendLine(string.Format("{0}Exception Target Site: {1}", new string('\t', depth), ex.TargetSite));

                if ((ex.Data != null) && (ex.Data.Count > 0))
                {
                    string myDataValue = string.Empty;
                    foreach (string myDataKey in ex.Data.Keys)
                    {
                        // A value that fails to format is skipped and the remaining keys are still
                        // written.
                        try
                        {
                            myDataValue = SafeValue.String(ex.Data[myDataKey]);
                            // Keys whose value is null or formats to empty are still listed,
                            // marked as key only.
                            if (!string.IsNullOrEmpty(myDataValue))
                            {
                                sb.AppendLine(string.Format("{0}{1}: {2}", new string('\t', depth), myDataKey, myDataValue));
                            }
                            else
                            {
                                sb.AppendLine(string.Format("{0}{1}: - Key Only -", new string('\t', depth), myDataKey));
                            }
                        }
                        catch
                        {
                        }
                    }
                }

                if (ex.InnerException != null)
                {
                    // The inner exception is framed by banner lines, one tab deeper than this
                    // exception.
                    sb.AppendLine(string.Format("{0}-------------------------------------------------------------------------------------------", new string('\t', depth + 1)));
                    sb.AppendLine(string.Format("{0}---------------------------------- Begin Inner Exception ----------------------------------", new string('\t', depth + 1)));
                    sb.Append(GetExceptionString(ex.InnerException, depth + 1));
                    sb.AppendLine(string.Format("{0}---------------------------------- End Inner Exception ------------------------------------", new string('\t', depth + 1)));
                    sb.AppendLine(string.Format("{0}-------------------------------------------------------------------------------------------", new string('\t', depth + 1)));
                }
            }
            catch
            {
            }

            return sb.ToString();
        }

        /// <summary>
        /// Calls the non-public Exception.InternalPreserveStackTrace through reflection so that a
        /// later "throw exception" keeps the trace recorded so far. A null exception does nothing.
        /// </summary>
        public static void PreserveStackTrace(Exception exception)
        {
            if (exception == null)
            {
                return;
            }

            MethodInfo preserveStackTrace = typeof(Exception).GetMethod("InternalPreserveStackTrace", BindingFlags.Instance | BindingFlags.NonPublic);
            preserveStackTrace.Invoke(exception, null);
        }

        /// <summary>
        /// Call this static method from within a catch block when you would otherwise rethrow an
        /// exception to a lower block using the "throw;" syntax, but would prefer to retain the stack
        /// trace of the original exception.
        /// </summary>
        /// <param name="exception">The exception to rethrow with the original stack trace.</param>
        public static void PreserveStackTraceAndThrow(Exception exception)
        {
            // A null exception returns without throwing, so the caller's code after this call
            // runs.
            if (exception == null)
            {
                return;
            }

            ExceptionUtility.PreserveStackTrace(exception);
            throw exception;
        }

        /// <summary>
        /// Copies every Data entry onto the target through SetExceptionData, so keys the target
        /// already has are overwritten. A null target, or a null or empty source, leaves the target
        /// unchanged.
        /// </summary>
        public static void CopyExceptionData(Exception sourceException, Exception targetException)
        {
            if (sourceException == null) { return; }
            if (targetException == null) { return; }
            if (sourceException.Data.Count == 0) { return; }

            foreach (string myDataKey in sourceException.Data.Keys)
            {
                ExceptionUtility.SetExceptionData(targetException, myDataKey, sourceException.Data[myDataKey]);
            }
        }

        /// <summary>
        /// Built on first read and then reused, so a change to the setting takes effect only in a
        /// new process.
        /// </summary>
        private static List<INotificationProvider> _NotificationProviders;

        /// <summary>
        /// Gets the notification providers: the types named in the appSetting "NotificationProviders"
        /// (separated by ';'), else the event log.
        /// </summary>
        public static List<INotificationProvider> NotificationProviders
        {
            get
            {
                if (_NotificationProviders == null)
                {
                    var providers = new List<INotificationProvider>();
                    string setting = ConfigurationManager.AppSettings["NotificationProviders"];
                    foreach (string typeName in (setting ?? string.Empty).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        // A type name that cannot be loaded or created throws here, out of the
                        // getter. Nothing is cached in that case, so the next read tries again.
                        providers.Add((INotificationProvider)Activator.CreateInstance(Type.GetType(typeName.Trim(), true)));
                    }
                    // A missing or empty setting falls back to the event log.
                    if (providers.Count == 0)
                    {
                        providers.Add(new EventLogNotifier());
                    }
                    _NotificationProviders = providers;
                }
                return _NotificationProviders;
            }
        }

        /// <summary>
        /// Handles an exception by the policy named: sends it to each notification provider.
        /// </summary>
        /// <param name="ex">The exception.</param>
        /// <param name="policyName">The policy: "Client" or "Other".</param>
        public static void HandleException(this Exception ex, string policyName)
        {
            HandleException(ex, policyName, null);
        }

        /// <summary>
        /// Handles an exception by the policy named, with extended properties: sends it to each notification provider.
        /// </summary>
        /// <param name="ex">The exception.</param>
        /// <param name="policyName">The policy: "Client" or "Other".</param>
        /// <param name="extendedProperties">The extended properties, or null.</param>
        public static void HandleException(this Exception ex, string policyName, ExtendedPropertyCollection extendedProperties)
        {
            if (ex == null)
            {
                return;
            }

            // Any policy name other than "Client", null included, becomes Other. An
            // InvalidHandleException's own type overrides the policy. So does a
            // WebServiceConnectionException on the exception or its direct inner exception.
            ExceptionTypes exceptionType = policyName == "Client" ? ExceptionTypes.Client : ExceptionTypes.Other;
            if (ex is InvalidHandleException)
            {
                exceptionType = ((InvalidHandleException)ex).ExceptionType;
            }
            else if (ex is WebServiceConnectionException || ex.InnerException is WebServiceConnectionException)
            {
                exceptionType = ExceptionTypes.WebServiceConnectionError;
            }

            foreach (INotificationProvider provider in NotificationProviders)
            {
                // A failing provider is skipped so the remaining providers are still notified.
                try
                {
                    provider.Notify(ex, exceptionType, extendedProperties);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Replaces any existing entry for the key. A key or value that the Data dictionary rejects
        /// is dropped silently, and a null exception is ignored.
        /// </summary>
        public static void SetExceptionData(Exception ex, object dataKey, object dataValue)
        {
            if (ex == null) { return; }

            //remove it if it exists, then add it

            try
            {
                // Removed first because Add throws when the key is already present.
                if (ex.Data.Contains(dataKey))
                {
                    ex.Data.Remove(dataKey);
                }
            }
            catch
            {
            }

            try
            {
                ex.Data.Add(dataKey, dataValue);
            }
            catch
            {
            }
        }

    }
}
