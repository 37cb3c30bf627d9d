/*
 * Calls SelroRexService against the stub server's secure service, whose URL the constructor points
 * at the fixture. Tests cover a connect call returning a known registration key, a null download
 * for an unknown driver GUID, where a connection error is logged when the log service is reachable
 * or not, and retries against a closed port. Tests that need a dead server point the setting at a
 * free port, build the proxy or notifier, then point the setting back, so that object keeps the
 * dead URL while objects built later use the live one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using SelroRex.Services;
using SyteVia.DriverDetective.ExceptionLogging;
using SyteVia.DriverDetective.ExceptionLogging.CustomExceptions;
using Xunit;

namespace SelroRex.Tests
{
	/// <summary>
	/// SelroRexService against the secure service stand-in (stubs/server/SecureService.cs, data/accounts.xml,
	/// data/driver-files.xml).
	/// </summary>
	public class SecureServiceTests : IClassFixture<StubServerFixture>
	{
		/// <summary>
		/// Registration key the server's account data returns for the user ID passed in the connect
		/// test.
		/// </summary>
		private const string JaneToken = "6f0c1e52-3f5a-4d39-9a57-2b1f1c0d7e11";
		private static readonly Guid AudioDriver = new Guid("3f2a9c1e-5b7d-4e60-8a14-c2d9e7f01b35");
		private readonly StubServerFixture _server;

		public SecureServiceTests(StubServerFixture server)
		{
			_server = server;
			StubServerFixture.PointSecureService(server.Url);
		}

		[Fact]
		public void FacebookConnectSignsInByFacebookUserID()
		{
			SelroRexService service = new SelroRexService();
			string token = null;
			// The key arrives through the completion event rather than a return value, so the
			// handler captures it.
			service.FacebookConnectComplete += (s, e) => token = e.RegistrationKey;
			service.FacebookConnect("key", "", "machine", "jane.doe@example.com", "100000000000001", "access", DateTime.Now.AddHours(1), "Jane", "Doe", "female");
			Assert.Equal(JaneToken, token);
		}

		[Fact]
		public void GetDriverFileDownloadOfAnUnknownDriverIsNull()
		{
			// A new GUID matches no driver file entry, so the call returns null rather than
			// throwing.
			Assert.Null(new SelroRexService().GetDriverFileDownload("key", "", "machine", Guid.NewGuid()));
		}

		[Fact]
		public void HandledConnectionErrorGoesToTheServiceLogElseToTheEventLog()
		{
			string config = Path.GetTempFileName();
			File.WriteAllText(config, "<config />");
			SelroRex.Configuration.CALNELIOConfig.Load(config);
			string marker = Guid.NewGuid().ToString();
			var up = new SelroRex.Logging.WSLogNotifier();
			// FreePort returns a port nothing listens on, so the notifier built next cannot
			// connect.
			string downUrl = "http://127.0.0.1:" + StubServerFixture.FreePort() + "/";
			StubServerFixture.PointSecureService(downUrl);
			var down = new SelroRex.Logging.WSLogNotifier();
			StubServerFixture.PointSecureService(_server.Url);
			// Only the notifier bound to the live server is registered, so HandleException reports
			// there; finally removes it so exceptions from other tests are not sent.
			SyteVia.Common.ExceptionUtility.NotificationProviders.Add(up);
			try
			{
				SyteVia.Common.ExceptionUtility.HandleException(new WebServiceConnectionException(new WebException(marker)), "Client");
				// The unique marker shows that this exception reached log.xml in the server's
				// state folder.
				Assert.Contains(marker, File.ReadAllText(Path.Combine(_server.StateDir, "log.xml")));
			}
			finally
			{
				SyteVia.Common.ExceptionUtility.NotificationProviders.Remove(up);
			}

			// Calling the dead notifier directly makes its send fail; the failure goes to the
			// event log under LoggingWriteError and a message form is shown, which WhenFormsOpen
			// closes and returns the text of.
			string shown = FormsHelper.WhenFormsOpen(f => f.Close(), () => down.Notify(new WebException(marker), ExceptionTypes.WebServiceConnectionError, null));
			Assert.Contains("<category>LoggingWriteError</category>", ExceptionLoggingTests.EventLogEntries(downUrl));
			Assert.Contains("error sending your report", shown);
		}

		[Fact]
		public void ACallToAServerThatIsDownIsRetriedThenFails()
		{
			StubServerFixture.PointSecureService("http://127.0.0.1:" + StubServerFixture.FreePort() + "/");
			SelroRexService service = new SelroRexService();
			StubServerFixture.PointSecureService(_server.Url);
			Communication.ClientRetryManager manager = new Communication.ClientRetryManager("SelroRex", "SelroRex");
			int retries = 0;
			List<Exception> completed = new List<Exception>();
			service.Retry += (s, e) => { retries++; manager.AutoRetryAndShowMessage(e); };
			service.ValidateDownloadCountComplete += (s, e) => completed.Add(e.Exception);
			Assert.Throws<WebException>(() => service.ValidateDownloadCount("key", "", "machine", AudioDriver));
			// Retry fires MaxRetryCount + 1 times before the WebException reaches the caller, and
			// the completion event still fires once, carrying that exception.
			Assert.Equal(Communication.ClientRetryManager.MaxRetryCount + 1, retries);
			Assert.IsType<WebException>(Assert.Single(completed));
		}
	}
}
