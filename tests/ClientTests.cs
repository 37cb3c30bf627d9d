/*
 * Drives the client's wizard controller and main window end to end against the server fixture,
 * with the per-test user settings folder wiped before each test and again after it. Each test
 * starts a controller through Start, which mirrors the program's start up, and disposes it when
 * done. The position test starts two controllers in turn, so the second one reads back what the
 * first saved when it finished.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SelroRex.Client;
using SelroRex.Configuration;
using SyteVia.Common.Windows;
using Xunit;

namespace SelroRex.Tests
{
	/// <summary>The client's controller and main window, started against the stand-in server (opens forms: run under xvfb-run).</summary>
	public class ClientTests : IClassFixture<StubServerFixture>, IDisposable
	{
		/// <summary>
		/// This name keys both the configuration instance and the settings folder under application
		/// data, so deleting SettingsDir resets the saved window position between tests.
		/// </summary>
		private const string Distributor = "SelroRexClientTest";
		private static readonly string SettingsDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Distributor);

		public ClientTests(StubServerFixture server)
		{
			StubServerFixture.PointApiServices(server.Url);
			// xUnit builds a new instance for each test, so this runs before every one and clears
			// settings left by an earlier run, making each test a first start.
			Dispose();
		}

		/// <summary>Removes the user settings of the test's distributor.</summary>
		public void Dispose()
		{
			if (Directory.Exists(SettingsDir))
				Directory.Delete(SettingsDir, true);
		}

		/// <summary>Starts the client as Program.Main does, its window shown as Application.Run shows it (without an update manifest: no update check).</summary>
		private static ClientWizardController Start()
		{
			CALNELIOConfig config = CALNELIOConfig.CreateInstance(Distributor, "SelroRex");
			config.ManifestURL = string.Empty;
			var controller = new ClientWizardController(config);
			// Initialize must succeed before WizardForm can be used; the assert stops the test
			// early if start up fails.
			Assert.True(controller.Initialize());
			controller.WizardForm.Show();
			return controller;
		}

		[Fact]
		public void StartsOnTheWelcomePanel()
		{
			using (ClientWizardController controller = Start())
			{
				Assert.True(controller.IsInternetValidated());
				Assert.True(controller.GetWizardDialog().Visible);
				Assert.Equal(4, controller.Panels.Count);
				Assert.True(controller.IsNavigatedTo("welcome"));
			}
		}

		[Fact]
		public void TheWindowPositionIsSavedOnCloseAndRestoredAtTheNextStart()
		{
			using (ClientWizardController first = Start())
			{
				first.WizardForm.Location = new Point(123, 45);
				// Finishing hides the window and writes its position to the user settings; the
				// second controller only sees the point if this save happened.
				first.NavigateFinish();
				Assert.False(first.WizardForm.Visible);
			}

			using (ClientWizardController second = Start())
			{
				Assert.Equal(new Point(123, 45), second.WizardForm.Location);
			}
		}

		[Fact]
		public void DraggingTheWindowKeepsItUnderTheMouse()
		{
			using (ClientWizardController controller = Start())
			{
				Form form = controller.WizardForm;
				form.Location = new Point(100, 100);
				var drag = FormsHelper.Field<DragDropHandler>(form, "dragDropHandler");
				// Worked example: mouse down at (50,20) and then a move to (80,60) is a shift of
				// (30,40), so the form at (100,100) should land at (130,140).
				drag.MouseDown(form, new MouseEventArgs(MouseButtons.Left, 1, 50, 20, 0));
				drag.MouseMove(form, new MouseEventArgs(MouseButtons.Left, 0, 80, 60, 0));
				Assert.Equal(new Point(130, 140), form.Location);
			}
		}
	}
}
