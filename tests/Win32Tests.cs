/*
 * Checks that the default download folder helper builds its path under the Downloads folder of the
 * HOME directory.
 */
using System;
using System.IO;
using SyteVia.DownloadManager.Library;
using Xunit;

namespace SelroRex.Tests
{
    /// <summary>The Windows layer (SyteVia.Common.Windows.SystemLayer) through its callers, on the stubs/win32 stand-in.</summary>
    public class Win32Tests
    {
        [Fact]
        public void DefaultDownloadFolderIsTheUsersDownloadsFolder()
        {
            var downloads = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "Downloads");
            Assert.Equal(Path.Combine(downloads, "Calnelio", "SelroRex"), DmHelper.GetDefaultDownloadFolder("Calnelio", "SelroRex"));
            // A product name that matches the company name apart from case adds no second folder
            // level.
            Assert.Equal(Path.Combine(downloads, "Calnelio"), DmHelper.GetDefaultDownloadFolder("Calnelio", "calnelio"));
        }
    }
}
