/*
 * Runs the client's scanner over the device list and registry that the test environment supplies
 * and checks what it reports. Scan turns the event-driven Scanner into a blocking call by waiting
 * on a ManualResetEvent that either the complete or the error handler sets. Further tests cover
 * cancelling, reading a driver version from an INF file once the registry values are removed,
 * replacing a stored duplicate device, and the case-insensitive ArrayListMap. The INF test edits
 * the registry and SystemRoot and restores both in finally, so later scans see the original
 * machine.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Threading;
using Microsoft.Win32;
using SelroRex.Client;
using SelroRex.Client.Collections;
using SelroRex.Client.Controls.ResultListBox;
using SelroRex.Client.Properties;
using SelroRex.Client.Scan;
using SelroRex.Configuration;
using SyteVia.API.Collections;
using SyteVia.API.Types;
using Xunit;

namespace SelroRex.Tests
{
    /// <summary>
    /// The device scan (Scanner, DeviceScanner) of the stand-in machine (stubs/win32/devices.txt and its registry,
    /// MONO_REGISTRY_PATH / SELROREX_DEVICE_LIST as tests/run.sh sets them) with the driver service stand-in.
    /// </summary>
    public class ScanTests : IClassFixture<StubServerFixture>, IDisposable
    {
        private readonly ClientWizardController _controller;

        public ScanTests(StubServerFixture server)
        {
            StubServerFixture.PointApiServices(server.Url);
            _controller = new TestController(CALNELIOConfig.CreateInstance("SelroRexTest", "Test" + Guid.NewGuid().ToString("N")));
            // Called after PointApiServices, so the driver service it creates uses the stub
            // server's URL.
            _controller.GetDriverService();
        }

        public void Dispose()
        {
            _controller.Dispose();
        }

        /// <summary>Runs a scan to its end; returns the scanned machine.</summary>
        private static MachineData Scan(Scanner scanner)
        {
            MachineData result = null;
            string error = null;
            var done = new ManualResetEvent(false);
            // Both handlers set the same event, so whichever fires first ends the wait; a non-null
            // error then fails the test showing the scanner's status message.
            scanner.ScanComplete += (s, e) => { result = e.Results; done.Set(); };
            scanner.ScanError += (s, e) => { error = ((Scanner)s).StatusMessage; done.Set(); };
            scanner.StartAsync();
            // The 60 second bound makes a scanner that raises neither event fail the test instead
            // of hanging it.
            Assert.True(done.WaitOne(60000), "the scan did not end");
            Assert.Null(error);
            return result;
        }

        [Fact]
        public void ScanFindsTheDevicesGroupedByClassAndMarksTheOutOfDateDriver()
        {
            // With IncludeUnPlugged off, hidden devices stay out, which keeps the class list below
            // at exactly these six classes.
            _controller.GetUserSettings().IncludeUnPlugged = false;
            var scanner = new Scanner(_controller);
            var machine = Scan(scanner);

            var devices = DeviceListBuilder.BuildDictionary(machine.Devices);
            // Sort is set before Classes is read, so the expected array is in alphabetical order.
            devices.Sort = true;
            Assert.Equal(new[] { "Camera", "Display", "MEDIA", "Monitor", "Net", "Printer" }, devices.Classes);
            // ItemCount must match the number of devices in the finished result.
            Assert.Equal(machine.Devices.Length, scanner.ItemCount);
            // The printer has no InstanceID and is still listed under its class.
            Assert.Contains(devices["Printer"], d => d.Description == "HP LaserJet Pro M404-M405 PCL 6 (V3)" && d.InstanceID == null);
            // the PCI device without a driver key and the USB hub are skipped
            Assert.DoesNotContain(machine.Devices, d => d.Description == "PCI Simple Communications Controller" || d.Description == "Generic USB Hub");

            // Exactly one device is flagged out of date, and it carries the update GUID from the
            // driver service.
            var outOfDate = Assert.Single(machine.Devices, d => d.IsDriverOutOfDate);
            Assert.Equal("Realtek High Definition Audio", outOfDate.Description);
            Assert.Equal(new Guid("3f2a9c1e-5b7d-4e60-8a14-c2d9e7f01b35"), outOfDate.DriverUpdateValues.DriverGuid);
        }

        [Fact]
        public void IncludeUnPluggedAddsTheHiddenDevicesUnderTheUnpluggedClass()
        {
            _controller.GetUserSettings().IncludeUnPlugged = true;
            var machine = Scan(new Scanner(_controller));

            // With IncludeUnPlugged on, a hidden device is reported under the class named by the
            // UnpluggedDevices resource rather than its own; exactly one appears here.
            var unplugged = Assert.Single(machine.Devices, d => d.Class == Resources.UnpluggedDevices);
            Assert.Equal("USB Mass Storage Device", unplugged.Description);
        }

        [Fact]
        public void CancelStopsTheScan()
        {
            var scanner = new Scanner(_controller);
            var canceled = new ManualResetEvent(false);
            var completed = false;
            // Cancelling from the ItemFound handler stops the scan after its first item, which the
            // ItemCount check of 1 confirms.
            scanner.ItemFound += (s, e) => scanner.Cancel();
            scanner.ScanCanceled += (s, e) => canceled.Set();
            scanner.ScanComplete += (s, e) => completed = true;
            scanner.StartAsync();

            Assert.True(canceled.WaitOne(30000));
            // The two second pause gives a late ScanComplete time to set completed; the test then
            // requires that it never fired.
            Thread.Sleep(2000);
            Assert.False(completed);
            Assert.Equal(1, scanner.ItemCount);
        }

        [Fact]
        public void DriverVersionComesFromTheInfFileWhenTheRegistryHasNone()
        {
            var windows = Path.Combine(Path.GetTempPath(), "windows-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(windows, "inf"));
            // DriverVer holds a %CameraDate% token, a version and a trailing comment; the token
            // resolves through the [Strings] section, so the scanner must yield "09/15/2021" and
            // "10.0.22000.1" with the comment dropped.
            File.WriteAllText(Path.Combine(windows, "inf", "oem99.inf"),
                "[Version]\nSignature=\"$Windows NT$\"\nDriverVer=%CameraDate%,10.0.22000.1 ; the driver\n\n[Strings]\nCameraDate=\"09/15/2021\"\n");
            // Registry key of the camera's driver in the test registry; its values are saved first
            // so finally can put them back.
            var keyPath = @"SYSTEM\CurrentControlSet\Control\Class\{ca3e7ab9-b4c3-4ae6-8251-579ef933890f}\0000";
            var key = Registry.LocalMachine.OpenSubKey(keyPath, true);
            // A value absent from the key is saved as null and skipped on restore.
            var saved = new[] { "DriverDate", "DriverVersion", "InfPath" }.ToDictionary(n => n, n => key.GetValue(n));
            try
            {
                // With DriverDate and DriverVersion deleted, the scanner has to fall back to the
                // INF named by InfPath.
                key.DeleteValue("DriverDate");
                key.DeleteValue("DriverVersion");
                key.SetValue("InfPath", "oem99.inf");
                key.Flush();
                // SystemRoot is set to the temp folder so that InfPath resolves to the
                // inf\oem99.inf written above.
                Environment.SetEnvironmentVariable("SystemRoot", windows);

                DeviceDictionary devices = null;
                var done = new ManualResetEvent(false);
                using (var scanner = new DeviceScanner(false))
                {
                    // The completed handler receives the cancel flag, the found dictionary and an
                    // error; only the dictionary is kept.
                    scanner.AddCompletedHandler((cancelled, found, error) => { devices = found; done.Set(); });
                    scanner.Start(new Action<string>(name => { }));
                    Assert.True(done.WaitOne(30000));
                }

                var camera = Assert.Single(devices["Camera"]);
                Assert.Equal("10.0.22000.1", camera.DriverVersion);
                Assert.Equal("09/15/2021", camera.DriverDate);
            }
            finally
            {
                // Clearing SystemRoot and restoring the saved values lets later scans see the
                // original machine; Flush is not needed again because Close writes the key.
                Environment.SetEnvironmentVariable("SystemRoot", null);
                foreach (var value in saved)
                    if (value.Value != null) key.SetValue(value.Key, value.Value);
                key.Close();
                Directory.Delete(windows, true);
            }
        }

        [Fact]
        public void SavedDeviceReplacesItsStoredDuplicate()
        {
            // The two cameras share a hardware ID and differ only in the last segment of the
            // instance ID, as one camera plugged into another port.
            Func<string, Device> camera = port => new Device { InstanceID = @"USB\VID_046D&PID_082D\" + port, HardwareIDs = new[] { @"USB\VID_046D&PID_082D" }, DriverVersion = "1.0", DriverUpdateValues = new DriverUpdate() };
            var config = new DeviceConfig(Path.GetTempPath(), "devices");
            config.SetDevices(new DeviceDictionary());
            config.GetDevices().Add("Camera", camera("1"));
            var current = new DeviceDictionary();
            var replugged = camera("2");
            current.Add("Camera", replugged);

            // AddDevice replaces the stored camera that has the same hardware ID, leaving the new
            // object as the only stored device.
            config.AddDevice(current, replugged);
            Assert.Same(replugged, Assert.Single(config.GetDevices().Devices));
        }

        [Fact]
        public void ArrayListMapIgnoresKeyCaseAndItsComparerRanksStringsFirst()
        {
            var map = new ArrayListMap();
            map.Add("Display", new ArrayList { new ScanSettings("display") });
            // Keys match regardless of case: "Display" is found as "DISPLAY", enabled as "display"
            // and removed as "display".
            Assert.True(map.ContainsKey("DISPLAY"));
            Assert.True(map.IsKeyEnabled("display"));
            map.Remove("display");
            Assert.False(map.ContainsKey("Display"));

            var items = new ArrayList { "b", 2, "a", 1 };
            // StringSafeComparer ranks every string before every non-string and orders each group
            // within itself, so {"b", 2, "a", 1} sorts to {"a", "b", 1, 2}.
            items.Sort(new ArrayListMap.StringSafeComparer());
            Assert.Equal(new object[] { "a", "b", 1, 2 }, items.ToArray());
        }
    }
}
