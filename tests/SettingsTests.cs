/*
 * Drives the settings panel of a wizard dialog through its private click handlers and the private
 * controls of its pages, reached by reflection through FormsHelper.Field. The checks read back
 * what is saved to the per-product user and proxy settings. The constructor builds a controller
 * with a new product name, adds the settings panel and two plain panels and starts on welcome, so
 * navigation can be checked by panel name. Forms the code opens are answered through
 * WhenFormsOpen. Dispose resets the process-wide default proxy and deletes the product's settings
 * folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using SelroRex.Client;
using SelroRex.Client.Controls.Wizard.Settings;
using SelroRex.Client.Utility;
using SelroRex.Configuration;
using SelroRex.Library;
using SyteVia.API.Types;
using SyteVia.Common.Client;
using SyteVia.Common.Windows.UI.Wizard;
using Xunit;
using static SelroRex.Tests.FormsHelper;
using SettingsPanel = SelroRex.Client.Controls.Wizard.SettingsPanel;
using SettingsPage = SelroRex.Client.Controls.Wizard.Settings.SettingsPanel;

namespace SelroRex.Tests
{
    /// <summary>The settings pages and the navigation dialog, with the stand-in server (opens forms: run under xvfb-run).</summary>
    public class SettingsTests : IClassFixture<StubServerFixture>, IDisposable
    {
        private const string Distributor = "SelroRexTest";
        /// <summary>
        /// A new product name per instance keeps saved settings from leaking between tests; Dispose
        /// deletes the folder they are saved in.
        /// </summary>
        private readonly string _product = "Test" + Guid.NewGuid().ToString("N");
        private readonly ClientWizardController _controller;
        private readonly SettingsPanel _settings;

        public SettingsTests(StubServerFixture server)
        {
            StubServerFixture.PointApiServices(server.Url);
            _controller = new TestController(CALNELIOConfig.CreateInstance(Distributor, _product));
            _controller.SetDialog(new WizardDialog(_controller));
            _controller.AddPanel(_settings = new SettingsPanel(_controller, "settings", null, null, false));
            _controller.AddPanel(new TestPanel("welcome", null, null, new List<string>()));
            _controller.AddPanel(new TestPanel("scan", null, null, new List<string>()));
            _controller.NavigateTo("welcome");
        }

        public void Dispose()
        {
            // DefaultWebProxy is process-wide and the proxy tests change it, so it is reset to the
            // system proxy for the tests that follow.
            WebRequest.DefaultWebProxy = WebRequest.GetSystemWebProxy();
            _controller.Dispose();
            // The proxy settings file lies in the product's settings folder, so its folder is the
            // one removed.
            string folder = Path.GetDirectoryName(new ProxySettings(Distributor, _product).FileFullName);
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
        }

        /// <summary>Clicks a button of the settings panel (its private handler).</summary>
        private void Click(string handler)
        {
            // The handlers have the (object, EventArgs) signature, so they are invoked with a null
            // sender and EventArgs.Empty.
            typeof(SettingsPanel).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(_settings, new object[] { null, EventArgs.Empty });
        }

        private static void Choose(object page, string comboBox, string value)
        {
            ComboBox box = Field<ComboBox>(page, comboBox);
            // The items are MachineHeuristicsData; Single throws when no item, or more than one,
            // has that Value, which fails the test.
            box.SelectedItem = box.Items.Cast<MachineHeuristicsData>().Single(d => d.Value == value);
        }

        [Fact]
        public void MachineChosenFromTheListsIsSavedWithItsHeuristics()
        {
            _controller.NavigateTo("settings");
            Click("OnMachineButtonClick");
            // Save stays disabled until a model is chosen from all three lists.
            Assert.False(Field<Button>(_settings, "btnSave").Enabled);
            Choose(_settings.CurrentPage, "manufacturerComboBox", "Dell Inc.");
            Choose(_settings.CurrentPage, "productLineComboBox", "Latitude");
            Choose(_settings.CurrentPage, "modelComboBox", "Latitude 5490");
            Assert.True(Field<Button>(_settings, "btnSave").Enabled);
            Click("OnSaveButtonClick");

            CalnelioUserSettings saved = new CalnelioUserSettings(Distributor, _product);
            // ModelID 200 is the value the server's data holds for the chosen model, and
            // HasModelID is saved as true with it.
            Assert.Equal(new object[] { "Dell Inc.", "Latitude", "Latitude 5490", 200, true }, new object[] { saved.Manufacturer, saved.Family, saved.Model, saved.ModelID, saved.HasModelID });
            Assert.Equal(MachineHeuristics.MatchTypes.Full, saved.MachineHeuristics.MatchType);
            Assert.Equal(200, _controller.GetUserSettings().MachineHeuristics.ModelData.Key);
            // After the save the panel has closed its page, so CurrentPage is null.
            Assert.Null(_settings.CurrentPage);
        }

        [Fact]
        public void ProxyIsSavedAppliedAndTheConnectionValidated()
        {
            // A real listener on a loopback port gives the connection check at save time a proxy
            // to reach; it is stopped right after the save.
            TcpListener proxyServer = new TcpListener(IPAddress.Loopback, 0);
            proxyServer.Start();
            int port = ((IPEndPoint)proxyServer.LocalEndpoint).Port;
            _controller.NavigateTo("settings", typeof(SettingsDetailPanel));
            Field<CheckBox>(_settings.CurrentPage, "useProxyCheckBox").Checked = true;
            Field<TextBox>(_settings.CurrentPage, "addressTextBox").Text = "127.0.0.1";
            Field<TextBox>(_settings.CurrentPage, "portTextBox").Text = port.ToString();
            // The save writes the proxy settings, installs a WebProxy on that port as
            // DefaultWebProxy and returns to welcome, as the checks below confirm.
            Click("OnSaveButtonClick");
            proxyServer.Stop();

            ProxySettings saved = new ProxySettings(Distributor, _product);
            Assert.True(saved.IsActive);
            Assert.Equal("127.0.0.1:" + port, saved.Address + ":" + saved.Port);
            Assert.Equal(port, ((WebProxy)WebRequest.DefaultWebProxy).Address.Port);
            Assert.True(_controller.IsNavigatedTo("welcome"));
        }

        [Fact]
        public void ProxyThatFailsAtStartIsRevertedWithTheMessage()
        {
            // An active proxy on a port nobody listens on is saved before the controller starts,
            // so Initialize meets a proxy that fails.
            ProxySettings proxy = new ProxySettings(Distributor, _product) { IsActive = true, Address = "127.0.0.1", Port = StubServerFixture.FreePort() };
            proxy.Save();
            using (ClientWizardController controller = new TestController(CALNELIOConfig.CreateInstance(Distributor, _product)))
            {
                // Initialize shows a message form; WhenFormsOpen closes it and returns its text.
                string messages = WhenFormsOpen(form => form.Close(), () => controller.Initialize());

                Assert.Contains("The default settings will be used", messages);
                // The saved proxy is switched off and the default proxy no longer routes through
                // the dead port.
                Assert.False(new ProxySettings(Distributor, _product).IsActive);
                Assert.NotEqual(proxy.Port, WebRequest.DefaultWebProxy.GetProxy(new Uri("http://example.com/")).Port);
                Assert.True(controller.IsNavigatedTo("welcome"));
            }
        }

        [Fact]
        public void DownloadFolderIsSavedAndAFolderThatDoesNotExistIsRefused()
        {
            _controller.NavigateTo("settings", typeof(DownloadSettingsPanel));
            SettingsPage page = _settings.CurrentPage;
            TextBox folder = Field<TextBox>(page, "folderTextBox");
            // A random folder under temp does not exist, so the save is refused: the page stays
            // open, the error provider holds a message and the stored location stays empty.
            folder.Text = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Click("OnSaveButtonClick");
            Assert.Same(page, _settings.CurrentPage);
            Assert.NotEqual("", Field<ErrorProvider>(page, "errorProvider").GetError(folder));
            Assert.Equal("", new CalnelioUserSettings(Distributor, _product).DownloadManagerSettings.DownloadLocation);

            // An existing folder is accepted and stored exactly as given.
            folder.Text = Path.GetTempPath();
            Click("OnSaveButtonClick");
            Assert.Equal(Path.GetTempPath(), new CalnelioUserSettings(Distributor, _product).DownloadManagerSettings.DownloadLocation);
        }

        [Fact]
        public void CancelAndBackLeaveTheSettingsUnchanged()
        {
            _controller.NavigateTo("settings");
            Click("OnDownloadButtonClick");
            Field<TextBox>(_settings.CurrentPage, "folderTextBox").Text = Path.GetTempPath();
            // Cancel drops the typed folder and closes the page; reopening it shows the empty
            // stored value and a disabled Save.
            Click("OnCancelButtonClick");
            Assert.Null(_settings.CurrentPage);

            Click("OnDownloadButtonClick");
            Assert.Equal("", Field<TextBox>(_settings.CurrentPage, "folderTextBox").Text);
            Assert.False(Field<Button>(_settings, "btnSave").Enabled);
            // Two Back clicks lead out to the welcome panel, and the folder typed earlier is never
            // stored.
            Click("OnBackButtonClick");
            Click("OnBackButtonClick");
            Assert.True(_controller.IsNavigatedTo("welcome"));
            Assert.Equal("", _controller.GetUserSettings().DownloadManagerSettings.DownloadLocation);
        }

        [Fact]
        public void StateTrackerAttachedAgainReportsAMaskedTextBoxChange()
        {
            Panel page = new Panel();
            MaskedTextBox phone = new MaskedTextBox { Name = "phone", Text = "12" };
            page.Controls.Add(phone);
            // The tracker is attached to the page again after construction; a change to the masked
            // box must still be reported.
            ControlStateTracker tracker = new ControlStateTracker(page);
            tracker.AttachTo(page);

            phone.Text = "34";
            Assert.True(tracker.HasChanges);
            // After ApplySavedValues the current values count as saved, so HasChanges is false.
            tracker.ApplySavedValues();
            Assert.False(tracker.HasChanges);
        }

        [Theory]
        [InlineData("scanButton", "scan", false)]
        [InlineData("cancelButton", "welcome", true)]
        [InlineData("exitButton", "welcome", true)]
        public void NavigationDialogChoiceIsFollowed(string button, string panel, bool stops)
        {
            // In each case one dialog button is clicked: scan moves to the scan panel and returns
            // false, cancel and exit stay on welcome and return true, and only exit raises
            // ThreadExit.
            bool exited = false;
            _controller.ThreadExit += (s, e) => exited = true;
            // ShowNavigationDialog is private, so it is invoked by reflection; its boxed bool
            // result is compared with stops.
            MethodInfo show = typeof(ClientWizardController).GetMethod("ShowNavigationDialog", BindingFlags.NonPublic | BindingFlags.Instance);
            object stopped = null;
            WhenFormsOpen(form => Field<Button>(form, button).PerformClick(), () => stopped = show.Invoke(_controller, null));

            Assert.Equal(stops, stopped);
            Assert.True(_controller.IsNavigatedTo(panel));
            Assert.Equal(button == "exitButton", exited);
        }
    }
}
