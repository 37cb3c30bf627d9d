/*
 * Gives synchronous wrappers around a web service proxy, one per remote operation. Each wrapper
 * clears the proxy's key-fault header, builds a request, calls the proxy and checks the header
 * again. A fault becomes a KeyException, which is raised through that operation's completion event
 * and then thrown without any retry. Any other exception gets the proxy URL attached and goes to
 * CommBase.OnRetry, along with a delegate back to the same method and its arguments. If OnRetry
 * reports it re-ran the method, that value is returned; otherwise the failure event is raised and
 * the exception thrown. Every completion handler first resets the retry count for its operation's
 * delegate type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SelroRex.Services.Events;
using SyteVia.API.Common.Serialization;
using SyteVia.API.Services.ClientRetry.Events;
using SyteVia.API.Types;
using SyteVia.Common;
using SyteVia.Common.Communication;
using SyteVia.Common.Cryptography;
using SyteVia.DriverDetective.ExceptionLogging;
using SyteVia.DriverDetective.ExceptionLogging.CustomExceptions;
using WSSelroRex = SelroRex.Communication.WSSelroRex;

namespace SelroRex.Services
{
	/// <summary>
	/// Derives from CommBase, which supplies OnRetry, InitializeRetryCount and the base Dispose
	/// used below. One proxy instance serves every call made on this object.
	/// </summary>
	public class SelroRexService : CommBase
	{
		/// <summary>
		/// Shared by every operation, so its KeyFaultHeaderValue holds whatever the last call left
		/// there. Dispose disposes it and sets it to null.
		/// </summary>
		private WSSelroRex.SecureService SelroRexServiceProxy = new WSSelroRex.SecureService();

		/// <summary>
		/// Maps a method-type string to the UserState that StopDriverComm passes to the proxy's
		/// CancelAsync.
		/// </summary>
		private Dictionary<string, UserState> stopCommStates;

		public SelroRexService()
		{
			stopCommStates = new Dictionary<string, UserState>();
		}

		private Dictionary<string, UserState> StopCommStates
		{
			get
			{
				return stopCommStates;
			}
		}

		#region Events

		/// <summary>
		/// Each event fires once per call, on success or failure. When a retry re-runs the method,
		/// the inner call raises the event and the outer call returns without raising it again.
		/// </summary>
		public event Events.ValidateRegistrationKeyCompleteEventHandler ValidateRegistrationKeyComplete;
		public event Events.ValidateDownloadCountCompleteEventHandler ValidateDownloadCountComplete;
		public event Events.DownloadCompleteEventHandler DownloadComplete;
		public event Events.WriteLogEntryCompleteEventHandler WriteLogEntryComplete;
		public event Events.FacebookConnectCompleteEventHandler FacebookConnectComplete;
		public event Events.AuthenticateUserCompleteEventHandler AuthenticateUserComplete;
		public event GetDriverFileDownloadCompleteEventHandler GetDriverFileDownloadComplete;

		/// <summary>
		/// The retry count for this operation's delegate type is reset before the event is raised,
		/// whether the call succeeded or failed. The same pattern holds for every On...Complete
		/// method below.
		/// </summary>
		private void OnValidateRegistrationKeyComplete(Boolean result, string userToken, Exception exception)
		{
			InitializeRetryCount(typeof(ValidateRegistrationKeyDelegate));
			// An event with no subscribers is null, so it is raised only when at least one handler
			// is attached.
			if (ValidateRegistrationKeyComplete != null)
			{
				ValidateRegistrationKeyComplete(this, new Events.ValidateRegistrationKeyCompleteEventArgs(result, userToken, exception));
			}
		}

		private void OnValidateDownloadCountComplete(Boolean result, Guid driverGuid, Exception exception)
		{
			InitializeRetryCount(typeof(ValidateDownloadCountDelegate));
			if (ValidateDownloadCountComplete != null)
			{
				ValidateDownloadCountComplete(this, new Events.ValidateDownloadCountCompleteEventArgs(result, driverGuid, exception));
			}
		}

		private void OnDownloadComplete(Boolean result, Guid driverGuid, Exception exception)
		{
			InitializeRetryCount(typeof (MarkDownloadCompleteDelegate));
			if (DownloadComplete != null)
			{
				DownloadComplete(this, new Events.DownloadCompleteEventArgs(result, driverGuid, exception));
			}
		}

		private void OnWriteLogEntryComplete(Exception exception)
		{
			InitializeRetryCount(typeof (WriteLogEntryDelegate));
			if (WriteLogEntryComplete != null)
			{
				WriteLogEntryComplete(this, new Events.WriteLogEntryCompleteEventArgs(exception));
			}
		}

		private void OnFacebookConnectComplete(String userToken, Exception exception)
		{
			InitializeRetryCount(typeof(FacebookConnectDelegate));
			if (FacebookConnectComplete != null)
			{
				FacebookConnectComplete(this, new Events.FacebookConnectCompleteEventArgs(userToken, exception));
			}
		}

		private void OnAuthenticateUserComplete(Boolean result, string userToken, string email, Exception exception)
		{
			InitializeRetryCount(typeof(AuthenticateUserDelegate));
			if (AuthenticateUserComplete != null)
			{
				AuthenticateUserComplete(this, new Events.AuthenticateUserCompleteEventArgs(result, userToken, email, exception));
			}
		}

		/// <summary>
		/// Besides the exception, it passes hasException as a flag. A null fileDownload with a null
		/// exception means the service returned an empty result, not that the call failed.
		/// </summary>
		private void OnGetDriverFileDownloadComplete(string driverGuid, FileDownload fileDownload, System.Exception exception)
		{
			Boolean hasException = (exception != null);
			InitializeRetryCount(typeof(GetDriverFileDownloadDelegate));
			if (GetDriverFileDownloadComplete != null)
			{
				GetDriverFileDownloadComplete(this, new GetDriverFileDownloadCompleteEventArgs(driverGuid, fileDownload, exception, hasException));
			}
		}

		#endregion
		#region Synchronous Methods

		#region SelroRexServiceProxy
		#region Delegate Definitions
		/// <summary>
		/// Each delegate has the same signature as the public method of the same name. OnRetry can
		/// therefore re-invoke that method with the ArrayList of arguments built in the catch
		/// block, in the same order. The delegate type is also the key passed to
		/// InitializeRetryCount.
		/// </summary>
		private delegate SyteVia.API.Types.FileDownload GetDriverFileDownloadDelegate(System.String apiKey, System.String userToken, System.String machineToken, System.Guid driverGuid);
		private delegate System.Boolean ValidateRegistrationKeyDelegate(System.String apiKey, System.String userToken, System.String machineToken);
		private delegate System.Boolean ValidateDownloadCountDelegate(System.String apiKey, System.String userToken, System.String machineToken, System.Guid driverGuid);
		private delegate System.Boolean MarkDownloadCompleteDelegate(System.String apiKey, System.String userToken, System.String machineToken, System.Guid driverGuid);
		private delegate void WriteLogEntryDelegate(System.String apiKey, System.String userToken, System.String machineToken, SyteVia.DriverDetective.ExceptionLogging.LogEntry logEntry);
		private delegate System.String FacebookConnectDelegate(System.String apiKey, System.String userToken, System.String machineToken, System.String email, System.String facebookUserID, System.String accessToken, System.Nullable<System.DateTime> expires, System.String firstName, System.String lastName, System.String gender);
		private delegate System.String AuthenticateUserDelegate(System.String apiKey, System.String email, System.String password);
		#endregion

		/// <summary>
		/// Gets the file download description for one driver. The Guid is sent as its string form,
		/// and the XML reply is deserialized into a FileDownload. The result is null when the
		/// service returns nothing.
		/// </summary>
		public SyteVia.API.Types.FileDownload GetDriverFileDownload(System.String apiKey, System.String userToken, System.String machineToken, System.Guid driverGuid)
		{
#pragma warning disable 0168
			try
			{
#pragma warning restore 0168
				#region Make call to GetDriverFileDownload Web service
				// Cleared first so that a fault header left by an earlier call on the shared proxy
				// is not taken as this call's fault.
				SelroRexServiceProxy.KeyFaultHeaderValue = null;
				WSSelroRex.APIMessageRequestHeader requestHeader = new WSSelroRex.APIMessageRequestHeader();
				requestHeader.userToken = userToken;
				requestHeader.machineToken = machineToken;
				WSSelroRex.FileDownloadRequest request = new WSSelroRex.FileDownloadRequest();
				request.RequestHeader = requestHeader;
				request.APIKey = apiKey;
				request.Id = driverGuid.ToString();
				// Asks the service not to insert a download record for this request. Completion is
				// reported separately through MarkDownloadComplete.
				request.InsertDownloadRecord = false;
				string result = SelroRexServiceProxy.GetDriverFileDownload(request);
				// The proxy fills this header from the response. A non-null value means the
				// service refused the key, even though the call itself returned normally.
				if (SelroRexServiceProxy.KeyFaultHeaderValue != null)
				{
					// The numeric fault code from the header is cast straight to
					// KeyException.FaultCodes.
					KeyException exception = new KeyException(SelroRexServiceProxy.KeyFaultHeaderValue.FaultMessage, (KeyException.FaultCodes) SelroRexServiceProxy.KeyFaultHeaderValue.FaultCode);
					OnGetDriverFileDownloadComplete(driverGuid.ToString(), null, exception);
					// This throw is caught by the catch (KeyException) below and rethrown at once.
					// Key faults therefore skip the retry path, and the completion event is not
					// raised a second time.
					throw exception;
				}
				// A null or empty reply raises the event with a null download and no exception,
				// and null is returned. Callers must handle null.
				if (!String.IsNullOrEmpty(result))
				{
					FileDownload fileDownload = SerializationBase.FromXML<FileDownload>(result);
					OnGetDriverFileDownloadComplete(driverGuid.ToString(), fileDownload, null);
					return fileDownload;
				}
				else
				{
					OnGetDriverFileDownloadComplete(driverGuid.ToString(), null, null);
					return null;
				}
				#endregion
#pragma warning disable 0168
			}
			catch (KeyException)
			{
				// KeyExceptions are rethrown unchanged. Only other exceptions, such as transport
				// failures or a deserialization error, reach the retry logic.
				throw;
			}
			catch (Exception ex)
			{
				// The proxy's URL is stored in the exception's data under "URI" before the retry
				// decision. It is still there if the exception is finally thrown.
				ExceptionUtility.SetExceptionData(ex, "URI", new System.Uri(SelroRexServiceProxy.Url));
				#region Process retry
				// The delegate points back at this same method, so a retry goes through the whole
				// try/catch again. That includes its own event and its own possible further retry.
				GetDriverFileDownloadDelegate GetDriverFileDownloadMethod = new GetDriverFileDownloadDelegate(GetDriverFileDownload);
				ArrayList args = new ArrayList();
				args.Add(apiKey);
				args.Add(userToken);
				args.Add(machineToken);
				args.Add(driverGuid);
				RetryEventArgs e = OnRetry(GetDriverFileDownloadMethod,false, args, ex);
				// OnRetry may return null. If it does, or if RetryFunctionCalled is false, control
				// falls through to report and throw the original exception.
				if (e != null)
				{
					if (e.RetryFunctionCalled)
					{
						// The retried call has already raised its own completion event, so this
						// one only returns the cast value.
						return (SyteVia.API.Types.FileDownload)e.RetryFunctionReturnValue;
					}
				}
				// The failure event is raised before the exception leaves this method, so
				// subscribers see the failure even if the caller catches it.
				OnGetDriverFileDownloadComplete(driverGuid.ToString(), null, ex);
				throw ex;
				#endregion
			}
#pragma warning restore 0168
		}
		
		/// <summary>
		/// Sends the API key with the email and password, both encrypted with
		/// Cryptographer.EncryptDefault; no token header is sent. A non-empty string result is
		/// taken as success.
		/// </summary>
		public String AuthenticateUser(System.String apiKey, System.String email, System.String password)
		{
#pragma warning disable 0168
			try
			{
#pragma warning restore 0168
				#region Make call to AuthenticateUser Web service
				SelroRexServiceProxy.KeyFaultHeaderValue = null;
				WSSelroRex.AuthenticateUserRequest request = new WSSelroRex.AuthenticateUserRequest();
				request.APIKey = apiKey;
				// Only the request carries encrypted values. The completion event and the retry
				// arguments keep the plain email and password, so a retried call encrypts them
				// again.
				request.Email = Cryptographer.EncryptDefault(email);
				request.Password = Cryptographer.EncryptDefault(password);
				string result = SelroRexServiceProxy.AuthenticateUser(request);
				if (SelroRexServiceProxy.KeyFaultHeaderValue != null)
				{
					KeyException exception = new KeyException(SelroRexServiceProxy.KeyFaultHeaderValue.FaultMessage, (KeyException.FaultCodes) SelroRexServiceProxy.KeyFaultHeaderValue.FaultCode);
					// On a key fault, subscribers get false and an empty token, but still the
					// caller's email.
					OnAuthenticateUserComplete(false, String.Empty, email, exception);
					throw exception;
				}
				// Success is judged only by the returned string: null or "" gives false, any other
				// value gives true and is passed on as the user token.
				OnAuthenticateUserComplete(!String.IsNullOrEmpty(result), result, email, null);
				return result;
				#endregion
#pragma warning disable 0168
			}
			catch (KeyException)
			{
				throw;
			}
			catch (Exception ex)
			{
				ExceptionUtility.SetExceptionData(ex, "URI", new System.Uri(SelroRexServiceProxy.Url));
				#region Process retry
				AuthenticateUserDelegate AuthenticateUserMethod = new AuthenticateUserDelegate(AuthenticateUser);
				ArrayList args = new ArrayList();
				args.Add(apiKey);
				args.Add(email);
				args.Add(password);
				RetryEventArgs e = OnRetry(AuthenticateUserMethod,false, args, ex);
				if (e != null)
				{
					if (e.RetryFunctionCalled)
					{
						return (System.String)e.RetryFunctionReturnValue;
					}
				}
				OnAuthenticateUserComplete(false, String.Empty, email, ex);
				throw ex;
				#endregion
			}
#pragma warning restore 0168
		}
		
		/// <summary>
		/// Checks the user and machine tokens against the API key. It returns the service's
		/// Boolean, which is also reported through the completion event.
		/// </summary>
		public System.Boolean ValidateRegistrationKey(System.String apiKey, System.String userToken, System.String machineToken)
		{
#pragma warning disable 0168
			try
			{
#pragma warning restore 0168
				#region Make call to ValidateRegistrationKey Web service
				SelroRexServiceProxy.KeyFaultHeaderValue = null;
				WSSelroRex.APIMessageRequestHeader requestHeader = new WSSelroRex.APIMessageRequestHeader();
				requestHeader.userToken = userToken;
				requestHeader.machineToken = machineToken;
				WSSelroRex.APIMessageRequest request = new WSSelroRex.APIMessageRequest();
				request.RequestHeader = requestHeader;
				request.APIKey = apiKey;
				Boolean result = SelroRexServiceProxy.ValidateRegistrationKey(request);
				if (SelroRexServiceProxy.KeyFaultHeaderValue != null)
				{
					KeyException exception = new KeyException(SelroRexServiceProxy.KeyFaultHeaderValue.FaultMessage, (KeyException.FaultCodes) SelroRexServiceProxy.KeyFaultHeaderValue.FaultCode);
					// On a key fault the event reports false, whatever the proxy returned before
					// the header was checked.
					OnValidateRegistrationKeyComplete(false, userToken, exception);
					throw exception;
				}
				OnValidateRegistrationKeyComplete(result, userToken, null);
				return result;
				#endregion
#pragma warning disable 0168
			}
			catch (KeyException)
			{
				throw;
			}
			catch (Exception ex)
			{
				ExceptionUtility.SetExceptionData(ex, "URI", new System.Uri(SelroRexServiceProxy.Url));
				#region Process retry
				ValidateRegistrationKeyDelegate ValidateRegistrationKeyMethod = new ValidateRegistrationKeyDelegate(ValidateRegistrationKey);
				ArrayList args = new ArrayList();
				args.Add(apiKey);
				args.Add(userToken);
				args.Add(machineToken);
				RetryEventArgs e = OnRetry(ValidateRegistrationKeyMethod,false, args, ex);
				if (e != null)
				{
					if (e.RetryFunctionCalled)
					{
						return (System.Boolean)e.RetryFunctionReturnValue;
					}
				}
				OnValidateRegistrationKeyComplete(false, userToken, ex);
				throw ex;
				#endregion
			}
#pragma warning restore 0168
		}
		
		/// <summary>
		/// Asks the service whether a download of this driver is allowed, with the Guid sent as the
		/// request Id. A key fault or a failure that was not retried reports false to subscribers.
		/// </summary>
		public System.Boolean ValidateDownloadCount(System.String apiKey, System.String userToken, System.String machineToken, System.Guid driverGuid)
		{
#pragma warning disable 0168
			try
			{
#pragma warning restore 0168
				#region Make call to ValidateDownloadCount Web service
				SelroRexServiceProxy.KeyFaultHeaderValue = null;
				WSSelroRex.APIMessageRequestHeader requestHeader = new WSSelroRex.APIMessageRequestHeader();
				requestHeader.userToken = userToken;
				requestHeader.machineToken = machineToken;
				WSSelroRex.IdentifierRequest request = new WSSelroRex.IdentifierRequest();
				request.RequestHeader = requestHeader;
				request.APIKey = apiKey;
				request.Id = driverGuid.ToString();
				Boolean result = SelroRexServiceProxy.ValidateDownloadCount(request);
				if (SelroRexServiceProxy.KeyFaultHeaderValue != null)
				{
					KeyException exception = new KeyException(SelroRexServiceProxy.KeyFaultHeaderValue.FaultMessage, (KeyException.FaultCodes) SelroRexServiceProxy.KeyFaultHeaderValue.FaultCode);
					OnValidateDownloadCountComplete(false, driverGuid, exception);
					throw exception;
				}
				OnValidateDownloadCountComplete(result, driverGuid, null);
				return result;
				#endregion
#pragma warning disable 0168
			}
			catch (KeyException)
			{
				throw;
			}
			catch (Exception ex)
			{
				ExceptionUtility.SetExceptionData(ex, "URI", new System.Uri(SelroRexServiceProxy.Url));
				#region Process retry
				ValidateDownloadCountDelegate ValidateDownloadCountMethod = new ValidateDownloadCountDelegate(ValidateDownloadCount);
				ArrayList args = new ArrayList();
				args.Add(apiKey);
				args.Add(userToken);
				args.Add(machineToken);
				args.Add(driverGuid);
				RetryEventArgs e = OnRetry(ValidateDownloadCountMethod,false, args, ex);
				if (e != null)
				{
					if (e.RetryFunctionCalled)
					{
						return (System.Boolean)e.RetryFunctionReturnValue;
					}
				}
				OnValidateDownloadCountComplete(false, driverGuid, ex);
				throw ex;
				#endregion
			}
#pragma warning restore 0168
		}
		
		/// <summary>
		/// Reports a finished download to the proxy's DownloadComplete operation. It raises the
		/// DownloadComplete event and resets the retry count under MarkDownloadCompleteDelegate.
		/// </summary>
		public System.Boolean MarkDownloadComplete(System.String apiKey, System.String userToken, System.String machineToken, System.Guid driverGuid)
		{
#pragma warning disable 0168
			try
			{
#pragma warning restore 0168
				#region Make call to MarkDownloadComplete Web service
				SelroRexServiceProxy.KeyFaultHeaderValue = null;
				WSSelroRex.APIMessageRequestHeader requestHeader = new WSSelroRex.APIMessageRequestHeader();
				requestHeader.userToken = userToken;
				requestHeader.machineToken = machineToken;
				WSSelroRex.IdentifierRequest request = new WSSelroRex.IdentifierRequest();
				request.RequestHeader = requestHeader;
				request.APIKey = apiKey;
				request.Id = driverGuid.ToString();
				// The proxy method is named DownloadComplete, while this wrapper, its delegate and
				// its retry key are named MarkDownloadComplete.
				Boolean result = SelroRexServiceProxy.DownloadComplete(request);
				if (SelroRexServiceProxy.KeyFaultHeaderValue != null)
				{
					KeyException exception = new KeyException(SelroRexServiceProxy.KeyFaultHeaderValue.FaultMessage, (KeyException.FaultCodes) SelroRexServiceProxy.KeyFaultHeaderValue.FaultCode);
					OnDownloadComplete(false, driverGuid, exception);
					throw exception;
				}
				OnDownloadComplete(result, driverGuid, null);
				return result;
				#endregion
#pragma warning disable 0168
			}
			catch (KeyException)
			{
				throw;
			}
			catch (Exception ex)
			{
				ExceptionUtility.SetExceptionData(ex, "URI", new System.Uri(SelroRexServiceProxy.Url));
				#region Process retry
				MarkDownloadCompleteDelegate MarkDownloadCompleteMethod = new MarkDownloadCompleteDelegate(MarkDownloadComplete);
				ArrayList args = new ArrayList();
				args.Add(apiKey);
				args.Add(userToken);
				args.Add(machineToken);
				args.Add(driverGuid);
				RetryEventArgs e = OnRetry(MarkDownloadCompleteMethod,false, args, ex);
				if (e != null)
				{
					if (e.RetryFunctionCalled)
					{
						return (System.Boolean)e.RetryFunctionReturnValue;
					}
				}
				OnDownloadComplete(false, driverGuid, ex);
				throw ex;
				#endregion
			}
#pragma warning restore 0168
		}
		
		/// <summary>
		/// Sends one log entry as XML. Unlike the other calls, the API key and tokens go as plain
		/// parameters, not in a request header object.
		/// </summary>
		public void WriteLogEntry(String apiKey, String userToken, String machineToken, SyteVia.DriverDetective.ExceptionLogging.LogEntry logEntry)
		{
#pragma warning disable 0168
			try
			{
#pragma warning restore 0168
				#region Make call to WriteLogEntry Web service
				SelroRexServiceProxy.KeyFaultHeaderValue = null;
				// Serialization happens inside the try, so an exception from LogEntry.ToXML also
				// goes down the retry path.
				string xmlLogEntry = LogEntry.ToXML(logEntry);
				SelroRexServiceProxy.WriteLogEntry(apiKey, userToken, machineToken, xmlLogEntry);
				if (SelroRexServiceProxy.KeyFaultHeaderValue != null)
				{
					KeyException exception = new KeyException(SelroRexServiceProxy.KeyFaultHeaderValue.FaultMessage, (KeyException.FaultCodes) SelroRexServiceProxy.KeyFaultHeaderValue.FaultCode);
					OnWriteLogEntryComplete(exception);
					throw exception;
				}
				OnWriteLogEntryComplete(null);
				// Success raises the event with a null exception. A void method has nothing to
				// return, so a retry that ran simply returns.
				return;
				#endregion
#pragma warning disable 0168
			}
			catch (KeyException)
			{
				throw;
			}
			catch (Exception ex)
			{
				ExceptionUtility.SetExceptionData(ex, "URI", new System.Uri(SelroRexServiceProxy.Url));
				#region Process retry
				WriteLogEntryDelegate WriteLogEntryMethod = new WriteLogEntryDelegate(WriteLogEntry);
				ArrayList args = new ArrayList();
				args.Add(apiKey);
				args.Add(userToken);
				args.Add(machineToken);
				// The original LogEntry object is stored, not its XML, so a retry serializes it
				// again.
				args.Add(logEntry);
				RetryEventArgs e = OnRetry(WriteLogEntryMethod,false, args, ex);
				if (e != null)
				{
					if (e.RetryFunctionCalled)
					{
						return;
					}
				}
				OnWriteLogEntryComplete(ex);
				throw ex;
				#endregion
			}
#pragma warning restore 0168
		}
		
		/// <summary>
		/// Sends the Facebook account details with the user and machine tokens and returns the
		/// service's string result. On a key fault or a failure that was not retried, subscribers
		/// get an empty string.
		/// </summary>
		public System.String FacebookConnect(System.String apiKey, System.String userToken, System.String machineToken, System.String email, string facebookUserID, System.String accessToken, System.Nullable<System.DateTime> expires, string firstName, string lastName, string gender)
		{
#pragma warning disable 0168
			try
			{
#pragma warning restore 0168
				#region Make call to FacebookConnect Web service
				SelroRexServiceProxy.KeyFaultHeaderValue = null;
				WSSelroRex.APIMessageRequestHeader requestHeader = new WSSelroRex.APIMessageRequestHeader();
				requestHeader.userToken = userToken;
				requestHeader.machineToken = machineToken;
				WSSelroRex.FacebookConnectRequest request = new WSSelroRex.FacebookConnectRequest();
				request.RequestHeader = requestHeader;
				request.APIKey = apiKey;
				request.Email = email;
				request.FacebookUserID = facebookUserID;
				request.AccessToken = accessToken;
				// Expires is nullable and is passed through as given, so a missing expiry stays
				// null in the request.
				request.Expires = expires;
				request.FirstName = firstName;
				request.LastName = lastName;
				request.Gender = gender;
				string result = SelroRexServiceProxy.FacebookConnect(request);
				if (SelroRexServiceProxy.KeyFaultHeaderValue != null)
				{
					KeyException exception = new KeyException(SelroRexServiceProxy.KeyFaultHeaderValue.FaultMessage, (KeyException.FaultCodes) SelroRexServiceProxy.KeyFaultHeaderValue.FaultCode);
					OnFacebookConnectComplete(String.Empty, exception);
					throw exception;
				}
				OnFacebookConnectComplete(result, null);
				return result;
				#endregion
#pragma warning disable 0168
			}
			catch (KeyException)
			{
				throw;
			}
			catch (Exception ex)
			{
				ExceptionUtility.SetExceptionData(ex, "URI", new System.Uri(SelroRexServiceProxy.Url));
				#region Process retry
				FacebookConnectDelegate FacebookConnectMethod = new FacebookConnectDelegate(FacebookConnect);
				ArrayList args = new ArrayList();
				args.Add(apiKey);
				args.Add(userToken);
				args.Add(machineToken);
				args.Add(email);
				args.Add(facebookUserID);
				args.Add(accessToken);
				// A nullable DateTime without a value is boxed as null in the ArrayList. A retry
				// therefore passes the same absent expiry.
				args.Add(expires);
				args.Add(firstName);
				args.Add(lastName);
				args.Add(gender);
				RetryEventArgs e = OnRetry(FacebookConnectMethod,false, args, ex);
				if (e != null)
				{
					if (e.RetryFunctionCalled)
					{
						return (System.String)e.RetryFunctionReturnValue;
					}
				}
				OnFacebookConnectComplete(String.Empty, ex);
				throw ex;
				#endregion
			}
#pragma warning restore 0168
		}
		#endregion

		#region SecureServiceProxy

		/// <summary>
		/// Cancels the pending asynchronous proxy operation whose UserState is stored under
		/// methodType. An unknown key does nothing.
		/// </summary>
		public void StopDriverComm(string methodType)
		{
			if (StopCommStates.ContainsKey(methodType))
			{
				// The switch has only a default branch, so every key found in the map is cancelled
				// the same way.
				switch (methodType)
				{
					default:
						SelroRexServiceProxy.CancelAsync(StopCommStates[methodType]);
						break;
				}
			}
		}
		#endregion

		#endregion

		/// <summary>
		/// Disposes the proxy only when called with disposing true, and ignores any exception it
		/// throws. The field is set to null in both cases, so a second Dispose skips this block.
		/// The base Dispose always runs last.
		/// </summary>
		protected override void Dispose(Boolean disposing)
		{
			if (SelroRexServiceProxy != null)
			{
				if (disposing)
				{
					try
					{
						SelroRexServiceProxy.Dispose();
					}
					catch
					{
					}
				}
				SelroRexServiceProxy = null;
			}
			base.Dispose(disposing);
		}
	}
}
