using System;
using System.Drawing;
using System.IO;
using SelroRex.Client;
using SelroRex.Configuration;
using Xunit;

namespace SelroRex.Tests
{
	/// <summary>The client's controller and main window, started against the stand-in server (opens forms: run under xvfb-run).</summary>
	public class ClientTests : IClassFixture<StubServerFixture>
	{
		private const string Distributor = "SelroRexClientTest";
		public ClientTests(StubServerFixture server)
		{
			StubServerFixture.PointSetting(typeof(CALNELIOConfig).Assembly, "SyteVia.API.Properties.Settings", "SyteVia_API_PingService", server.Url + "SyteVia.API/PingService.asmx");
			string settings = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Distributor);
			if (Directory.Exists(settings))
				Directory.Delete(settings, true);
		}

		/// <summary>Starts the client as Program.Main does (without an update manifest: no update check).</summary>
		private static ClientWizardController Start()
		{
			CALNELIOConfig config = CALNELIOConfig.CreateInstance(Distributor, "SelroRex");
			config.ManifestURL = string.Empty;
			var controller = new ClientWizardController(config);
			Assert.True(controller.Initialize());
			return controller;
		}

		[Fact]
		public void StartsOnTheWelcomePanelAndNavigatesThePanelsByNameAndBackThroughHistory()
		{
			using (ClientWizardController controller = Start())
			{
				Assert.True(controller.IsInternetValidated());
				Assert.True(controller.GetWizardDialog().Visible);
				Assert.Equal(4, controller.Panels.Count);
				Assert.True(controller.IsNavigatedTo("welcome"));

				controller.NavigateTo("settings");
				Assert.True(controller.IsNavigatedTo("settings"));
				controller.NavigateHistoryBack();
				Assert.True(controller.IsNavigatedTo("welcome"));
			}
		}

		[Fact]
		public void TheWindowPositionIsSavedOnCloseAndRestoredAtTheNextStart()
		{
			using (ClientWizardController first = Start())
			{
				first.WizardForm.Location = new Point(123, 45);
				first.NavigateFinish();
				Assert.False(first.WizardForm.Visible);
			}

			using (ClientWizardController second = Start())
			{
				Assert.Equal(new Point(123, 45), second.WizardForm.Location);
			}
		}
	}
}
