using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using SelroRex.Services;
using SelroRex.Services.Events;
using SyteVia.DriverDetective.ExceptionLogging;
using SyteVia.DriverDetective.ExceptionLogging.CustomExceptions;
using Xunit;

namespace SelroRex.Tests
{
	/// <summary>
	/// SelroRexService against the secure service stand-in (stubs/server/SecureService.cs, data/accounts.xml,
	/// data/download-limit.txt = 3, data/driver-files.xml).
	/// </summary>
	public class SecureServiceTests : IClassFixture<StubServerFixture>
	{
		private const string JaneToken = "6f0c1e52-3f5a-4d39-9a57-2b1f1c0d7e11";
		private static readonly Guid AudioDriver = new Guid("3f2a9c1e-5b7d-4e60-8a14-c2d9e7f01b35");
		private readonly StubServerFixture _server;

		public SecureServiceTests(StubServerFixture server)
		{
			_server = server;
			Point(server.Url);
		}

		private static void Point(string url)
		{
			StubServerFixture.PointSetting(typeof(SelroRexService).Assembly, "SelroRex.Communication.Properties.Settings", "SelroRex_Communication_WSSelroRex_SecureService", url + "secure/SecureService.asmx");
		}

		[Fact]
		public void AuthenticateUserSignsInWithTheRightPasswordOnly()
		{
			SelroRexService service = new SelroRexService();
			List<AuthenticateUserCompleteEventArgs> results = new List<AuthenticateUserCompleteEventArgs>();
			service.AuthenticateUserComplete += (s, e) => results.Add(e);
			Assert.Equal(JaneToken, service.AuthenticateUser("key", "Jane.Doe@example.com", "Secret#1"));
			Assert.Equal("", service.AuthenticateUser("key", "jane.doe@example.com", "secret#1"));
			Assert.True(results[0].IsValid);
			Assert.Equal(JaneToken, results[0].RegistrationKey);
			Assert.False(results[1].IsValid);
		}

		[Fact]
		public void FacebookConnectSignsInByFacebookUserID()
		{
			SelroRexService service = new SelroRexService();
			string token = null;
			service.FacebookConnectComplete += (s, e) => token = e.RegistrationKey;
			service.FacebookConnect("key", "", "machine", "jane.doe@example.com", "100000000000001", "access", DateTime.Now.AddHours(1), "Jane", "Doe", "female");
			Assert.Equal(JaneToken, token);
		}

		[Fact]
		public void ValidateRegistrationKeyIsRefusedWithItsFaultCode()
		{
			SelroRexService service = new SelroRexService();
			ValidateRegistrationKeyCompleteEventArgs result = null;
			service.ValidateRegistrationKeyComplete += (s, e) => result = e;
			KeyException ex = Assert.Throws<KeyException>(() => service.ValidateRegistrationKey("key", JaneToken, "machine"));
			Assert.Equal(KeyException.FaultCodes.KeyNotActivated, ex.FaultCode);
			Assert.False(result.IsValid);
			Assert.Same(ex, result.Exception);
		}

		[Fact]
		public void DownloadCountAllowsUpToTheLimitThenRefuses()
		{
			SelroRexService service = new SelroRexService();
			string machine = Guid.NewGuid().ToString();
			for (int i = 0; i < 3; i++)
			{
				Assert.True(service.ValidateDownloadCount("key", "", machine, AudioDriver));
				Assert.True(service.MarkDownloadComplete("key", "", machine, AudioDriver));
			}
			Assert.False(service.ValidateDownloadCount("key", "", machine, AudioDriver));
		}

		[Fact]
		public void MarkDownloadCompleteRefusesAnUnknownDriver()
		{
			SelroRexService service = new SelroRexService();
			DownloadCompleteEventArgs result = null;
			service.DownloadComplete += (s, e) => result = e;
			Assert.False(service.MarkDownloadComplete("key", "", "machine", Guid.NewGuid()));
			Assert.False(result.IsValid);
			Assert.Null(result.Exception);
		}

		[Fact]
		public void GetDriverFileDownloadReturnsTheServedFileOrNull()
		{
			SelroRexService service = new SelroRexService();
			SyteVia.API.Types.FileDownload file = service.GetDriverFileDownload("key", "", "machine", AudioDriver);
			Assert.Equal(_server.Url + "drivers/realtek-hdaudio-6.0.9239.inf", file.DownloadURI);
			Assert.Equal(file.Size, new WebClient().DownloadData(file.DownloadURI).Length);
			Assert.Null(service.GetDriverFileDownload("key", "", "machine", Guid.NewGuid()));
		}

		[Fact]
		public void WriteLogEntryLandsInTheServerLog()
		{
			new SelroRexService().WriteLogEntry("key", "", "machine", new LogEntry(new InvalidOperationException("disk on fire"), (int)ExceptionTypes.LoggingWriteError));
			Assert.Contains("disk on fire", File.ReadAllText(Path.Combine(_server.StateDir, "log.xml")));
		}

		[Fact]
		public void HandledConnectionErrorGoesToTheServiceLogElseToTheEventLog()
		{
			string config = Path.GetTempFileName();
			File.WriteAllText(config, "<config />");
			SelroRex.Configuration.CALNELIOConfig.Load(config);
			string marker = Guid.NewGuid().ToString();
			var up = new SelroRex.Logging.WSLogNotifier();
			string downUrl = "http://127.0.0.1:" + StubServerFixture.FreePort() + "/";
			Point(downUrl);
			var down = new SelroRex.Logging.WSLogNotifier();
			Point(_server.Url);
			SyteVia.Common.ExceptionUtility.NotificationProviders.Add(up);
			try
			{
				SyteVia.Common.ExceptionUtility.HandleException(new WebServiceConnectionException(new WebException(marker)), "Client");
				Assert.Contains(marker, File.ReadAllText(Path.Combine(_server.StateDir, "log.xml")));
			}
			finally
			{
				SyteVia.Common.ExceptionUtility.NotificationProviders.Remove(up);
			}

			string shown = SettingsTests.WhenFormsOpen(f => f.Close(), () => down.Notify(new WebException(marker), ExceptionTypes.WebServiceConnectionError, null));
			Assert.Contains("<category>LoggingWriteError</category>", ExceptionLoggingTests.EventLogEntries(downUrl));
			Assert.Contains("error sending your report", shown);
		}

		[Fact]
		public void ACallToAServerThatIsDownIsRetriedThenFails()
		{
			Point("http://127.0.0.1:" + StubServerFixture.FreePort() + "/");
			SelroRexService service = new SelroRexService();
			Point(_server.Url);
			Communication.ClientRetryManager manager = new Communication.ClientRetryManager("SelroRex", "SelroRex");
			int retries = 0;
			List<Exception> completed = new List<Exception>();
			service.Retry += (s, e) => { retries++; manager.AutoRetryAndShowMessage(e); };
			service.ValidateDownloadCountComplete += (s, e) => completed.Add(e.Exception);
			Assert.Throws<WebException>(() => service.ValidateDownloadCount("key", "", "machine", AudioDriver));
			Assert.Equal(Communication.ClientRetryManager.MaxRetryCount + 1, retries);
			Assert.IsType<WebException>(Assert.Single(completed));
		}
	}
}
