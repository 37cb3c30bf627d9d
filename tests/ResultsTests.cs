/*
 * Exercises the results panel with a controller built per test on a new product name, so stored
 * settings do not carry over between tests. One test feeds three devices, two of them identical,
 * through DeviceListBuilder into a ResultList and checks the class header and the merged
 * description. The other test points the download-manager path setting at the built stub and asks
 * the panel for the same driver four times: the first three calls must return null and the fourth
 * the refusal message. Dispose removes the queued file for the audio driver GUID, so a later run
 * starts with no entry for it.
 */
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using SelroRex.Client;
using SelroRex.Client.Controls.ResultListBox;
using SelroRex.Client.Controls.Wizard;
using SelroRex.Configuration;
using SyteVia.API.Types;
using SyteVia.DownloadManager.Library;
using Xunit;

namespace SelroRex.Tests
{
    /// <summary>
    /// The results panel: the device list and the driver download with the secure service stand-in (download limit 3)
    /// and the download manager stand-in (stubs/downloadmanager). Creates controls: run under xvfb-run.
    /// </summary>
    public class ResultsTests : IClassFixture<StubServerFixture>, IDisposable
    {
        /// <summary>
        /// Driver GUID given to the out-of-date devices; the download test expects the server to
        /// map it to the inf file checked below.
        /// </summary>
        private static readonly Guid AudioDriver = new Guid("3f2a9c1e-5b7d-4e60-8a14-c2d9e7f01b35");
        private readonly ClientWizardController _controller;

        public ResultsTests(StubServerFixture server)
        {
            StubServerFixture.PointSecureService(server.Url);
            // A new product name per instance gives each test its own configuration storage;
            // GetForFreeService is called before any panel is built on the controller.
            _controller = new TestController(CALNELIOConfig.CreateInstance("SelroRexTest", "Test" + Guid.NewGuid().ToString("N")));
            _controller.GetForFreeService();
        }

        public void Dispose()
        {
            // Runs even when the download test fails midway, so a leftover queued entry for this
            // GUID cannot make the Assert.Single of a later run see two files.
            DmHelper.RemoveDownloadManagerFile(DmHelper.DownloadManagerListFile.FullName, AudioDriver);
            _controller.Dispose();
        }

        private static Device NewDevice(string description, string hardwareID, string version, Guid? update)
        {
            // A null update leaves DriverUpdateValues unset, which is how the third device of the
            // merge test is built; an update carries version 6.0.9239.1, newer than the 6.0.9188.1
            // installed in these tests.
            var device = new Device { Class = "MEDIA", Description = description, HardwareIDs = new[] { hardwareID }, DriverVersion = version };
            if (update.HasValue)
                device.DriverUpdateValues = new DriverUpdate { DriverGuid = update.Value, DriverVersion = "6.0.9239.1" };
            return device;
        }

        [Fact]
        public void DeviceListBuilderMergesDuplicateOutOfDateDevices()
        {
            var devices = new[]
            {
                NewDevice("Realtek High Definition Audio", "HDAUDIO\\FUNC_01&VEN_10EC", "6.0.9188.1", AudioDriver),
                NewDevice("Realtek High Definition Audio", "HDAUDIO\\FUNC_01&VEN_10EC", "6.0.9188.1", AudioDriver),
                NewDevice("Intel Display Audio", "HDAUDIO\\FUNC_01&VEN_8086", "10.27.0.5", null)
            };
            using (var list = new ResultList())
            {
                // BuildDictionary groups the devices by Class and PopulateList writes a header
                // item for the class before its devices, so with all three in MEDIA the first item
                // is that header.
                DeviceListBuilder.PopulateList(list, DeviceListBuilder.BuildDictionary(devices));

                Assert.Equal("MEDIA", ((ClassHeaderItem)list.Items[0]).ClassName);
                // The two devices with the same description and hardware ID collapse into one item
                // whose description gets a "(2) " count prefix; ordering the descriptions makes
                // the check independent of list order.
                Assert.Equal(new[] { "(2) Realtek High Definition Audio", "Intel Display Audio" },
                    list.Items.OfType<DeviceListItem>().Select(i => i.Device.Description).OrderBy(d => d));
            }
        }

        [Fact]
        public void DownloadIsHandedToTheDownloadManagerUntilTheLimitRefusesIt()
        {
            // the client's appSetting, here the absolute folder of the stand-in download manager
            var appSettings = ConfigurationManager.AppSettings;
            // ConfigurationManager.AppSettings is read-only at run time; clearing the non-public
            // IsReadOnly flag of NameObjectCollectionBase lets the test write the setting the
            // panel reads.
            typeof(NameObjectCollectionBase).GetProperty("IsReadOnly", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(appSettings, false);
            appSettings["DownloadManagerRelativePath"] = Path.Combine(StubServerFixture.RepoRoot, "stubs", "downloadmanager", "bin", "Debug", "net48");

            var device = NewDevice("Realtek High Definition Audio", "HDAUDIO\\FUNC_01&VEN_10EC", "6.0.9188.1", AudioDriver);
            using (var panel = new ResultsPanel(_controller, "results", "scan", null, true))
            {
                // A null return means the download was accepted and the driver file was handed to
                // the download manager.
                Assert.Null(panel.DownloadDriver(device));

                // Exactly one queued file must carry the driver's GUID, and its name reflects the
                // newer version 6.0.9239.
                var file = Assert.Single(DmHelper.GetDownloadManagerFiles(), f => f.DriverGuid == AudioDriver);
                Assert.Equal("realtek-hdaudio-6.0.9239.inf", file.Name);
                Assert.Null(panel.DownloadDriver(device));
                Assert.Null(panel.DownloadDriver(device));
                // Three accepted downloads use up the server's limit of 3, so the fourth call
                // returns the refusal message instead of null.
                Assert.Equal(ResultsPanel.DownloadCountRefusedMessage, panel.DownloadDriver(device));
            }
        }
    }
}
