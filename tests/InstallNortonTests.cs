/*
 * Exercises the installer helper's install, flag removal, uninstall, failure and requirement
 * calls. /bin/sh runs a touch command, so the marker file proves that a program was launched, and
 * the fixture's hits.log shows what was reported to the tracking URL. The constructor points the
 * assembly's settings at the fixture server, and Dispose deletes both marker files and both
 * registry keys, so each test starts without them.
 */
using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using SelroRex.InstallNorton;
using Xunit;

namespace SelroRex.Tests
{
    /// <summary>
    /// InstallNorton's verbs through Install, against the stand-in server; HKCU is Mono's registry of the test user,
    /// the Norton uninstall key is absent from the test machine's HKLM unless a test writes it; /bin/sh stands in for the
    /// setup and stub programs.
    /// </summary>
    public class InstallNortonTests : IClassFixture<StubServerFixture>, IDisposable
    {
        private readonly StubServerFixture _server;
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own marker path.
        /// </summary>
        private readonly string _marker = Path.Combine(Path.GetTempPath(), "norton-" + Guid.NewGuid().ToString("N"));
        private readonly Install _install = new Install();
        private const string NortonKey = @"SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall\Norton PC Checkup_is1";
        private const string RootKey = @"SOFTWARE\Wow6432Node\SelroRex";

        public InstallNortonTests(StubServerFixture server)
        {
            _server = server;
            // Rewrites the named settings of the Settings class so that tracking and web service
            // calls reach the fixture server.
            StubServerFixture.PointSetting(typeof(Install).Assembly, "SelroRex.InstallNorton.Properties.Settings", "TrackingURL", server.Url + "tracking/toolbar/track.aspx");
            StubServerFixture.PointSetting(typeof(Install).Assembly, "SelroRex.InstallNorton.Properties.Settings", "SelroRex_InstallNorton_WSSelroRex_WebService", server.Url + "SelroRex.Web/WebService.asmx");
        }

        public void Dispose()
        {
            File.Delete(_marker);
            File.Delete(_marker + ".exe");
            // The false argument lets the delete pass quietly when a test never created the key.
            Registry.LocalMachine.DeleteSubKeyTree(NortonKey, false);
            Registry.CurrentUser.DeleteSubKeyTree(RootKey, false);
        }

        /// <summary>
        /// Shell arguments that create the marker file; the single quotes keep a temp path with
        /// spaces together as one word.
        /// </summary>
        private string Touch { get { return "-c \"touch '" + _marker + "'\""; } }

        private string Hits { get { return File.ReadAllText(Path.Combine(_server.StateDir, "hits.log")); } }

        [Fact]
        public void InstallRunsSetupRecordsDateAndStatusAndRemoveClearsIt()
        {
            _install.InstallNorton("/bin/sh", Touch, "cfg", "7");
            Assert.True(File.Exists(_marker));
            // CheckIsInstalled reads the flag stored for the config name: 1 after install and 0
            // once the flag is removed.
            Assert.Equal(1, _install.CheckIsInstalled("cfg"));
            Assert.Contains("InstallStatus=135&", Hits); // 7 | CheckedUserAccepted, not Installed: no Norton key

            _install.RemoveNortonInstalledFlag("cfg");
            Assert.Equal(0, _install.CheckIsInstalled("cfg"));
        }

        [Fact]
        public void RemoveKeepsOtherKeysUnderTheRootKey()
        {
            // A sibling key under the root key must survive, so removal has to delete only its own
            // flag.
            Registry.CurrentUser.CreateSubKey(RootKey + @"\Other").Close();
            _install.InstallNorton("/bin/sh", Touch, "cfg", "7");
            _install.RemoveNortonInstalledFlag("cfg");
            Assert.Equal(0, _install.CheckIsInstalled("cfg"));
            Assert.NotNull(Registry.CurrentUser.OpenSubKey(RootKey + @"\Other"));
        }

        [Fact]
        public void RequirementsAddsTheServerBitsFromItsThresholds()
        {
            // 1|2|4 here; the server adds disk space (32) and RAM (64); OS Unknown under Linux is not valid
            Assert.Equal(103, _install.CheckNortonRequirements("SelroRex"));
        }

        [Fact]
        public void UninstallWithoutUninstallStringRunsTheStub()
        {
            _install.UnInstallNorton("/bin/sh", Touch, "cfg");
            Assert.True(File.Exists(_marker));
            // The status is checked in the query string of the logged tracking request.
            Assert.Contains("InstallStatus=-1&", Hits);
        }

        [Fact]
        public void UninstallRunsAQuotedUninstallStringWithArguments()
        {
            // The script touches its first argument, so the marker only appears if the quoted path
            // is split from its trailing argument.
            File.WriteAllText(_marker + ".exe", "#!/bin/sh\ntouch \"$1\"\n");
            Process.Start("chmod", "+x " + _marker + ".exe").WaitForExit();
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(NortonKey))
            {
                key.SetValue("UninstallString", "\"" + _marker + ".exe\" " + _marker);
            }
            // The setup and stub arguments are empty, so only the UninstallString in the registry
            // can create the marker.
            _install.UnInstallNorton("", "", "cfg");
            Assert.True(File.Exists(_marker));
        }

        [Fact]
        public void FailTracksTheDefaultStatus()
        {
            // The status argument is empty, so the reported status is the call's default.
            _install.FailNorton("cfg", "");
            Assert.Contains("InstallStatus=127&", Hits);
        }
    }
}
