using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using SyteVia.API.Collections;
using SyteVia.API.Comparers;
using SyteVia.API.Services.ClientRetry;
using SyteVia.API.Types;
using Xunit;

namespace SelroRex.Tests
{
	/// <summary>
	/// The machine heuristics and the ping service client against their stand-in (stubs/server/ApiServices.cs) with the retry,
	/// and DeviceDictionary / DeviceComparer the way the result list (DeviceListBuilder) uses them.
	/// </summary>
	public class ApiServicesTests : IClassFixture<StubServerFixture>
	{
		private readonly StubServerFixture _server;

		public ApiServicesTests(StubServerFixture server)
		{
			_server = server;
			StubServerFixture.PointApiServices(server.Url);
		}

		[Theory]
		[InlineData("hp", "HP EliteDesk 800 G4 SFF", MachineHeuristics.MatchTypes.Full, false, 100)]
		[InlineData("HP", "HP ProBook 470 G7", MachineHeuristics.MatchTypes.Partial, true, 0)]
		[InlineData("Acme", "HP EliteDesk 800 G4 SFF", MachineHeuristics.MatchTypes.NoMatch, false, 0)]
		public void MachineHeuristicsMatchManufacturerThenModel(string manufacturer, string model, MachineHeuristics.MatchTypes match, bool isLaptop, int modelID)
		{
			using (ManufacturerServiceClientRetry service = ManufacturerServiceClientRetry.CreateManufacturerService())
			{
				MachineHeuristics heuristics = service.GetMachineHeuristics("key", "", "machine", manufacturer, model);
				Assert.Equal(match, heuristics.MatchType);
				Assert.Equal(isLaptop, heuristics.ProductLineData != null && heuristics.ProductLineData.IsLaptop);
				Assert.Equal(modelID, heuristics.ModelData == null ? 0 : heuristics.ModelData.Key);
			}
		}

		[Fact]
		public void PingAnswersAndAFailedCallIsOfferedForRetry()
		{
			List<int> retries = new List<int>();
			// The services point at port 1 only while this client is built, and are pointed back
			// before the working client is made.
			StubServerFixture.PointApiServices("http://127.0.0.1:1/");
			PingServiceClientRetry unreachable = PingServiceClientRetry.CreatePingService();
			StubServerFixture.PointApiServices(_server.Url);
			using (PingServiceClientRetry service = PingServiceClientRetry.CreatePingService())
				Assert.True(service.Ping());
			using (unreachable)
			{
				// The handler asks for a retry while RetryCount is below 2: it records 1 and 2,
				// then declines, so Ping throws.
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
			Device mouse = NewDevice("Mouse", "USB Mouse", @"USB\VID_046D&PID_C077", "1.0");
			Device hubA = NewDevice("USB", "USB Hub", @"USB\VID_05E3&PID_0610", "10.0");
			Device hubB = NewDevice("USB", "USB Hub", @"USB\VID_05E3&PID_0610", "10.0");
			Device hubOld = NewDevice("USB", "USB Hub", @"USB\VID_05E3&PID_0610", "9.0");
			Device audio = NewDevice("USB", "Audio Device", @"USB\VID_0D8C&PID_0014", "1.0");
			DeviceDictionary devices = new DeviceDictionary();
			foreach (Device device in new[] { mouse, hubA, hubB, hubOld, audio })
				Assert.True(devices.Add(device.Class, device));
			// Every device was added under its unique instance ID; reusing the mouse's ID under
			// another class is refused.
			Assert.False(devices.Add("Other", new Device { InstanceID = mouse.InstanceID }));

			devices.Sort = true;
			Assert.Equal(new[] { "Mouse", "USB" }, devices.Classes);
			// hubB matches hubA's hardware ID and version; hubOld differs in version and hubA
			// itself is excluded.
			Assert.Equal(new[] { hubB }, DeviceDictionary.GetDuplicateDevices(devices["USB"], hubA));

			ArrayList list = new ArrayList(devices["USB"]);
			list.Sort(new DeviceComparer());
			Assert.Same(audio, list[0]);

			devices.Remove(mouse);
			Assert.Null(devices.GetDeviceClass(mouse));
			Assert.Equal(new[] { "USB" }, devices.Classes);
		}

		private static Device NewDevice(string className, string description, string hardwareID, string driverVersion)
		{
			// A fresh GUID makes each instance ID unique, even for devices sharing a hardware ID.
			Device device = new Device { Class = className, Description = description, InstanceID = hardwareID + @"\" + Guid.NewGuid(), DriverVersion = driverVersion };
			device.AddHardwareID(hardwareID);
			return device;
		}
	}
}
