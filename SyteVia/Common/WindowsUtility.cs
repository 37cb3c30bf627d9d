namespace SyteVia.Common
{
    using System.Diagnostics;

    /// <summary>
    /// Desktop helpers.
    /// </summary>
    public static class WindowsUtility
    {
        /// <summary>
        /// Opens the address in the user's default browser (under Mono on Linux through xdg-open).
        /// </summary>
        /// <param name="url">The address.</param>
        public static void OpenDefaultBrowser(string url)
        {
            // Mono reports Unix here. The address is quoted so spaces or ampersands stay one
            // argument to xdg-open, which runs without the shell.
            if (System.Environment.OSVersion.Platform == System.PlatformID.Unix)
                Process.Start(new ProcessStartInfo("xdg-open", "\"" + url + "\"") { UseShellExecute = false });
            else
                Process.Start(url);
        }
    }
}
