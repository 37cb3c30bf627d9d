/*
 * Command-line entry point that maps the first argument, compared in upper case, to one operation
 * of Install and passes the following arguments positionally. Handlers for unhandled exceptions
 * are hooked before any work, and an exception thrown inside the try, including a missing
 * argument, is shown in a message box. An unrecognised verb does nothing.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using SyteVia.Common;

namespace SelroRex.InstallNorton
{
    /// <summary>
    /// This class must be executed as this specific user!
    /// </summary>
    static class Program
    {
        private const bool MESSAGES_ENABLED = false;

        /// <summary>
        /// This will launch the application for installation
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            try
            {
                // Both handlers pass the exception to ShowMessage, which has an empty body.
                System.Windows.Forms.Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);
                AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);

                SelroRex.InstallNorton.Install nortonInstall = new SelroRex.InstallNorton.Install();

                // args[0] is read without a length check; with no arguments the
                // IndexOutOfRangeException lands in the catch below.
                if (args[0].ToUpper() == "INSTALL")
                {
                    // Expects setup path, setup arguments, config path and current status, in that
                    // order.
                    nortonInstall.InstallNorton(args[1], args[2], args[3], args[4]);
                }
                else if (args[0].ToUpper() == "FAIL")
                {
                    // Expects config path, then current status.
                    nortonInstall.FailNorton(args[1], args[2]);
                }
                else if (args[0].ToUpper() == "REQUIREMENTS")
                {
                    nortonInstall.CheckNortonRequirements(args[1]);
                }
                else if (args[0].ToUpper() == "ISINSTALLED")
                {
                    nortonInstall.CheckIsInstalled(args[1]);
                }
                else if (args[0].ToUpper() == "UNINSTALL")
                {
                    // Expects stub path, stub arguments and config path.
                    nortonInstall.UnInstallNorton(args[1], args[2], args[3]);
                }
                else if (args[0].ToUpper() == "DISPLAY")
                {
                    nortonInstall.DisplayComputerInfo(args[1]);
                }
                else if (args[0].ToUpper() == "REMOVE")
                {
                    nortonInstall.RemoveNortonInstalledFlag(args[1]);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// This is our unhandled exception handler
        /// </summary>
        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            ShowMessage("CurrentDomain_UnhandledException", e.ExceptionObject as Exception);
            return;
        }

        /// <summary>
        /// This is our unhandled exception handler
        /// </summary>
        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            ShowMessage("Application_ThreadException", e.Exception);
            return;
        }

        #region Private Methods - Messages

        private static void ShowMessage(string message)
        {
        }

        private static void ShowMessage(string message, Exception ex)
        {
        }
        #endregion
    }
}
