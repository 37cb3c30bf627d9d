using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using ClientUpdaterEngine = SyteVia.ClientUpdater.Library.UpdaterEngine;
using ClientUtility = SyteVia.Common.Client.ClientUtility;
using ExceptionUtility = SyteVia.Common.ExceptionUtility;
using IOUtility = SyteVia.Common.IOUtility;
using NativeMethods = SyteVia.Common.Windows.SystemLayer.NativeMethods;
using NativeTypes = SyteVia.Common.Windows.SystemLayer.NativeTypes;

using CALNELIOConfig = SelroRex.Configuration.CALNELIOConfig;

namespace SelroRex.Client
{
    internal static class Program
    {
        private const int SW_RESTORE = 9;

        /// <summary>
        ///     Main entry point
        /// </summary>
        [STAThread]
        private static void Main()
        {
            ClientUtility.PauseForDebugRequested("SelroRex Client");

            var config = CALNELIOConfig.Instance;

            //set open/save dialog language defaults to the current user's culture, before we make any calls to Windows
            if (config != null)
            {
                config.SetThreadCulture();
            }

            // Runs before the single-instance check, so an update is applied even when this launch
            // then exits because another instance is running.
            UpdateSelf();

            //use a Mutex to restrict the program to just one instance from the same logged in user
            using (var mutex = new Mutex(true, string.Format("Local\\{0}", Process.GetCurrentProcess().ProcessName), out var createdNew))
            {
                //Mono's named mutexes are per process: a window of the product already shown is another instance too
                if ((createdNew && NativeMethods.FindWindowByCaption(IntPtr.Zero, config.ProductName) == IntPtr.Zero) || Debugger.IsAttached)
                {
                    var mainApp = new ClientWizardController(config);
                    // If initialization fails the process exits without showing anything.
                    if (mainApp.Initialize())
                    {
                        // Blocks until the wizard closes; the mutex stays held for that whole time
                        // because it is disposed only after this returns.
                        Application.Run(mainApp);
                    }

                    return;
                }
                else
                {
                    var existingHandle = NativeMethods.FindWindowByCaption(IntPtr.Zero, config.ProductName);

                    Process[] allDuplicateProcesses = Process.GetProcessesByName(config.ProcessName);

                    if (allDuplicateProcesses.Length > 0)
                    {
                        var mainWindowHandle = allDuplicateProcesses[0].MainWindowHandle;
                        {
                            // Nothing is restored unless a window with the product caption was
                            // found.
                            if (existingHandle != IntPtr.Zero)
                            {
                                var placement = new NativeTypes.WindowPlacement();
                                // Win32 requires the length field to hold the structure's size
                                // before GetWindowPlacement, or the call fails and placement stays
                                // empty.
                                placement.length = Marshal.SizeOf(placement);
                                //restore our window if it is currently minimized or closed down to the system tray
                                NativeMethods.GetWindowPlacement(existingHandle, ref placement);
                                // Only the show command changes; the other placement fields read
                                // above are written back unchanged, so the window returns to its
                                // last normal position and size.
                                placement.showCmd = SW_RESTORE;
                                NativeMethods.SetWindowPlacement(existingHandle, ref placement);

                                //bring it to the foreground and let the user know something is already running
                                NativeMethods.SetForegroundWindow(existingHandle);
                            }
                        }
                    }

                    return;
                }
            }
        }

        private static void UpdateSelf()
        {
            // Update failures never stop the client from starting.
            try
            {
                //update self before the program runs
                var ex = ClientUpdaterEngine.ApplyUpdate();
                if (ex != null)
                {
                    ExceptionUtility.HandleException(ex, "Other");

                    //if our update failed, remove the temporary downloaded cache file, just in case it is partially corrupt
                    //by not deleting it next time we check for updates we will think an update has occurred 
                    //when it actually hasn't and will download it again,
                    IOUtility.FileDelete(ClientUpdaterEngine.GetCacheFilePath());
                }
            }
            catch
            {
            }
        }
    }
}
