using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using SyteVia.API.Collections;
using SyteVia.API.Comparers;
using SyteVia.API.Services.ClientRetry;
using SyteVia.API.Types;
using SyteVia.Common;
using Xunit;

namespace SelroRex.Tests
{
	/// <summary>
	/// The SyteVia API service clients against their stand-in (stubs/server/ApiServices.cs, data/catalog.xml),
	/// and DeviceDictionary / DeviceComparer the way the result list (DeviceListBuilder) uses them.
	/// </summary>
	public class ApiServicesTests : IClassFixture<StubServerFixture>
	{
		private readonly StubServerFixture _server;

		public ApiServicesTests(StubServerFixture server)
		{
			_server = server;
			Point(server.Url);
		}

		private static void Point(string url)
		{
			foreach (string service in new[] { "DriverService", "ManufacturerService", "PingService" })
				StubServerFixture.PointSetting(typeof(Device).Assembly, "SyteVia.API.Properties.Settings", "SyteVia_API_" + service, url + "SyteVia.API/" + service + ".asmx");
		}

		[Theory]
		[InlineData("hp", "HP EliteDesk 800 G4 SFF", MachineHeuristics.MatchTypes.Full, false, 100)]
		[InlineData("HP", "HP ProBook 470 G7", MachineHeuristics.MatchTypes.Partial, true, 0)]
		[InlineData("Acme", "HP EliteDesk 800 G4 SFF", MachineHeuristics.MatchTypes.NoMatch, false, 0)]
		public void MachineHeuristicsMatchManufacturerThenModel(string manufacturer, string model, MachineHeuristics.MatchTypes match, bool isLaptop, int modelID)
		{
			using (ManufacturerServiceClientRetry service = ManufacturerServiceClientRetry.CreateManufacturerService())
			{
				MachineHeuristics heuristics = service.GetMachineHeuristicsA("key", "", "machine", manufacturer, model);
				Assert.Equal(match, heuristics.MatchType);
				Assert.Equal(isLaptop, heuristics.ProductLineData != null && heuristics.ProductLineData.IsLaptop);
				Assert.Equal(modelID, heuristics.ModelData == null ? 0 : heuristics.ModelData.Key);
			}
		}

		[Fact]
		public void ListsBrowseManufacturersProductLinesAndModels()
		{
			using (ManufacturerServiceClientRetry service = ManufacturerServiceClientRetry.CreateManufacturerService())
			{
				MachineHeuristicsData[] manufacturers = service.GetManufacturers();
				Assert.Equal(new[] { "HP", "Dell Inc." }, Array.ConvertAll(manufacturers, m => m.Value));
				MachineHeuristicsData[] lines = service.GetProductLines(manufacturers[0].Key);
				Assert.Equal(new[] { false, true }, Array.ConvertAll(lines, l => l.IsLaptop));
				Assert.Equal(new[] { "HP ProBook 450 G5", "HP ProBook 640 G4" }, Array.ConvertAll(service.GetModels(lines[1].Key), m => m.Value));
			}
		}

		[Fact]
		public void DriverUpdatesMarkOnlyTheDeviceWithANewerCatalogDriver()
		{
			MachineData machine = new MachineData { Manufacturer = "HP", Model = "HP EliteDesk 800 G4 SFF", OperatingSystem = OperatingSystems.Win7_x64 };
			machine.Devices = new[]
			{
				NewDevice("Net", "Intel(R) Ethernet Connection (7) I219-LM", @"PCI\VEN_8086&DEV_15BB&SUBSYS_85DA103C&REV_10", "8-13-2020", "12.18.9.23"),
				NewDevice("MEDIA", "Realtek High Definition Audio", @"HDAUDIO\FUNC_01&VEN_10EC&DEV_0236&SUBSYS_103C85DA&REV_1000", "6-20-2021", "6.0.9188.1")
			};
			machine.Devices[0].AddHardwareID(@"PCI\VEN_8086&DEV_15BB&SUBSYS_85DA103C");
			machine.Devices[1].AddHardwareID(@"HDAUDIO\FUNC_01&VEN_10EC&DEV_0236&SUBSYS_103C85DA");
			using (DriverServiceClientRetry service = DriverServiceClientRetry.CreateDriverService())
			{
				MachineData result = service.GetDriverUpdates("key", "", "machine", machine);
				Assert.Equal(OperatingSystems.Win7_x64, result.OperatingSystem);
				Assert.False(result.Devices[0].IsDriverOutOfDate);
				Assert.True(result.Devices[1].IsDriverOutOfDate);
				Assert.Equal(new Guid("3f2a9c1e-5b7d-4e60-8a14-c2d9e7f01b35"), result.Devices[1].DriverUpdateValues.DriverGuid);
				Assert.Equal("6.0.9239.1", result.Devices[1].DriverUpdateValues.DriverVersion);
			}
		}

		[Fact]
		public void PingAnswersAndAFailedCallIsOfferedForRetry()
		{
			List<int> retries = new List<int>();
			Point("http://127.0.0.1:1/");
			PingServiceClientRetry unreachable = PingServiceClientRetry.CreatePingService();
			Point(_server.Url);
			using (PingServiceClientRetry service = PingServiceClientRetry.CreatePingService())
				Assert.True(service.Ping());
			using (unreachable)
			{
				unreachable.Retry += (s, e) =>
				{
					retries.Add(e.RetryCount);
					if (e.RetryCount < 2)
						e.Retry();
				};
				Assert.Throws<WebException>(() => unreachable.Ping());
			}
			Assert.Equal(new[] { 1, 2 }, retries);
		}

		[Fact]
		public void DeviceDictionaryGroupsByClassFindsDuplicatesAndSorts()
		{
			Device mouse = NewDevice("Mouse", "USB Mouse", @"USB\VID_046D&PID_C077", null, "1.0");
			Device hubA = NewDevice("USB", "USB Hub", @"USB\VID_05E3&PID_0610", null, "10.0");
			Device hubB = NewDevice("USB", "USB Hub", @"USB\VID_05E3&PID_0610", null, "10.0");
			Device hubOld = NewDevice("USB", "USB Hub", @"USB\VID_05E3&PID_0610", null, "9.0");
			Device audio = NewDevice("USB", "Audio Device", @"USB\VID_0D8C&PID_0014", null, "1.0");
			DeviceDictionary devices = new DeviceDictionary();
			foreach (Device device in new[] { mouse, hubA, hubB, hubOld, audio })
				Assert.True(devices.Add(device.Class, device));
			Assert.False(devices.Add("Other", new Device { InstanceID = mouse.InstanceID }));

			devices.Sort = true;
			Assert.Equal(new[] { "Mouse", "USB" }, devices.Classes);
			Assert.Equal(new[] { hubB }, DeviceDictionary.GetDuplicateDevices(devices["USB"], hubA));

			ArrayList list = new ArrayList(devices["USB"]);
			list.Sort(new DeviceComparer());
			Assert.Same(audio, list[0]);

			devices.Remove(mouse);
			Assert.Null(devices.GetDeviceClass(mouse));
			Assert.Equal(new[] { "USB" }, devices.Classes);
		}

		private static Device NewDevice(string className, string description, string hardwareID, string driverDate, string driverVersion)
		{
			Device device = new Device { Class = className, Description = description, InstanceID = hardwareID + @"\" + Guid.NewGuid(), DriverDate = driverDate, DriverVersion = driverVersion };
			device.AddHardwareID(hardwareID);
			return device;
		}
	}
}
