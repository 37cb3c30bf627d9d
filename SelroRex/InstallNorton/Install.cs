/*
 * Drives the install, requirement check, uninstall and status tracking of a third-party product
 * that is registered under a machine-wide uninstall key. Whether the product is present is read
 * from that HKLM key, while a per-user HKCU key records the date this tool ran the install, and
 * CheckIsInstalled and the remove path rely on that date rather than on the machine key. Install,
 * fail and uninstall each end by sending a status number to a tracking URL through TrackHit. Many
 * failures are caught and handed to ShowMessage, whose bodies are empty, so they are dropped
 * silently. The requirements check builds a bit-flag status locally, then lets a web service
 * return the final value.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net;
using System.Reflection;
using System.Security.Principal;
using System.Text;
using System.Windows.Forms;
using SyteVia.Common;
using SelroRex.InstallNorton.WSSelroRex;
using Microsoft.Win32;

namespace SelroRex.InstallNorton
{
    /// <summary>
    /// Install Norton Products
    /// </summary>
    public class Install
    {
        #region Constants

        /// <summary>
        /// Sent as the TBID query value with every tracking hit.
        /// </summary>
        private const string TOOLBAR_ID = "1";

        /// <summary>
        /// Uninstall key probed when OSHelper reports a 32-bit OS; the key merely existing under
        /// HKLM is what counts as the product being installed.
        /// </summary>
        private const string REGISTRY_KEY_NORTON_x86 = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\Norton PC Checkup_is1";
        /// <summary>
        /// Used when OSHelper reports a 64-bit OS, pointing into the Wow6432Node branch.
        /// </summary>
        private const string REGISTRY_KEY_NORTON_x64 = @"SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall\Norton PC Checkup_is1";

        //roots are NOT very safe - need criteria to know it really belongs to us.
        private const string REGISTRY_KEY_ROOT_x86 = @"SOFTWARE\{0}";
        /// <summary>
        /// Root formats take one placeholder, the folder name; DeleteRootRegistryKey removes the
        /// root only when it holds nothing but the product key.
        /// </summary>
        private const string REGISTRY_KEY_ROOT_x64 = @"SOFTWARE\Wow6432Node\{0}";

        //products are safe, they should only contain the info about our product
        private const string REGISTRY_KEY_PRODUCT_x86 = @"SOFTWARE\{0}\{1}";
        /// <summary>
        /// Product formats take two placeholders, folder and product name, and are opened under
        /// HKCU, not HKLM.
        /// </summary>
        private const string REGISTRY_KEY_PRODUCT_x64 = @"SOFTWARE\Wow6432Node\{0}\{1}";

        private const string NORTON_SCHEDULED_TASK_NAME = @"Norton PC Checkup Setup";

        private const bool MESSAGES_ENABLED = false;

        #endregion

        #region Public Properties

        /// <summary>
        /// This indicates if the norton product is installed in the current machine
        /// </summary>
        public bool IsNortonInstalled
        {
            get
            {
                // Re-reads the registry on each access, so after a setup process exits the value
                // reflects the new state.
                return GetNortonRegistryKeyExists();
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// This tracks the failure of Norton PC Checkup
        /// </summary>
        public void FailNorton(string configPath, string currentStatus)
        {
            // An empty status falls back to 127 before conversion; a non-numeric string makes
            // Convert.ToInt32 throw, and this method does not catch it.
            if (string.IsNullOrEmpty(currentStatus))
            {
                currentStatus = 127.ToString();
            }
            NortonInstallStatuses status = (NortonInstallStatuses)Convert.ToInt32(currentStatus);
            // The status is reported as given, only round-tripped through the enum.
            TrackHit(TOOLBAR_ID, ((int)status).ToString(), configPath);
        }

        /// <summary>
        /// This installs Norton PC Checkup
        /// </summary>
        public void InstallNorton(string setupPath, string arguments, string configPath, string currentStatus)
        {
            ProcessStartInfo psi = new ProcessStartInfo();
            psi.WindowStyle = ProcessWindowStyle.Hidden;
            psi.FileName = setupPath;
            // Arguments are set only when given, otherwise the ProcessStartInfo default is left in
            // place.
            if (!string.IsNullOrEmpty(arguments))
            {
                psi.Arguments = arguments;
            }
            // Runs the setup hidden and blocks until it exits; the exit code is never read, so
            // success is judged afterwards from the registry.
            Process p = Process.Start(psi);

            p.WaitForExit();
            p.Close();

            if (string.IsNullOrEmpty(currentStatus))
            {
                currentStatus = 127.ToString();
            }
            NortonInstallStatuses status = (NortonInstallStatuses)Convert.ToInt32(currentStatus);
            // The user-accepted flag is OR-ed in whether or not the install works; for example an
            // incoming 0 becomes just that flag, plus Installed if the key now exists.
            status |= NortonInstallStatuses.CheckedUserAccepted;

            // Checked only after the setup process has exited, so a setup that returns before
            // writing its uninstall key reads as failed.
            if (this.IsNortonInstalled)
            {
                status |= NortonInstallStatuses.Installed;
                ShowMessage("Yay the install succeeded!");
            }
            else
            {
                ShowMessage("Booo the install failed!");
            }

            // The per-user install date is written on failure too, so CheckIsInstalled later
            // reports 1 in both cases.
            SetInstalledDate(configPath);
            TrackHit(TOOLBAR_ID, ((int)status).ToString(), configPath);
        }

        /// <summary>
        /// This checks the requirements of a Norton PC Checkup install
        /// </summary>
        public int CheckNortonRequirements(string configFileFolder, string productName)
        {
            return this.CheckNortonRequirements(productName);
        }

        /// <summary>
        /// This checks the requirements of a Norton PC Checkup install
        /// </summary>
        public int CheckNortonRequirements(string productName)
        {
            // Builds a bit-flag status step by step; each early return reports only the flags
            // earned so far, for example a non-administrator gets CheckedNotInstalled alone.
            int currentStatus = 0;

            try
            {
                if (IsNortonInstalled)
                {
                    // An already installed product returns 0, with no flags set, and the web
                    // service is never called.
                    return currentStatus;
                }
                currentStatus |= (int)NortonInstallStatuses.CheckedNotInstalled;

                //Check Admin Rights
                WindowsIdentity currentIdentity = WindowsIdentity.GetCurrent();
                WindowsPrincipal currentPrincipal = new WindowsPrincipal(currentIdentity);
                // Tests the current process token against the built-in Administrators role; a
                // non-elevated process of an admin user under UAC does not pass.
                if (!currentPrincipal.IsInRole(WindowsBuiltInRole.Administrator))
                {
                    return currentStatus;
                }
                currentStatus |= (int)NortonInstallStatuses.CheckedIsAdministrator;

                //Get OS Version
                OperatingSystemInfo myOS = OSUtility.GetOperatingSystemInfo();
                // An unknown OS stops here, so the OS-known flag is never set without OS info.
                if (myOS == null)
                {
                    return currentStatus;
                }

                //Get Service Pack
                int myServicePack = 0;

                OSHelper.OSVERSIONINFOEX osvi = new OSHelper.OSVERSIONINFOEX();
                bool success = OSHelper.GetOSVersionInfoEX(ref osvi);

                // A failed version query leaves the service pack at 0 but still sets the OS-known
                // flag below.
                if (success)
                {
                    myServicePack = osvi.wServicePackMajor;
                }
                currentStatus |= (int)NortonInstallStatuses.CheckedOperatingSystemKnown;

                //Free Drive space
                ComputerInfo ci = new ComputerInfo();
                string myProgramFilesPath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
                if (myProgramFilesPath.Length == 0) myProgramFilesPath = AppDomain.CurrentDomain.BaseDirectory; // Mono on Linux: no Program Files folder
                // Free space is looked up by the drive root of the Program Files path, e.g. a path
                // under C: gives the key "C:\".
                long myFreeSpace = ci.FreeHDSpace[Path.GetPathRoot(myProgramFilesPath)];

                double myMemory = ci.Memory;

                // Packs the flags and machine facts into XML for the web service; the app ID is a
                // fixed "1", set separately from TOOLBAR_ID.
                InstallValidationMessage myValidationMessage = new InstallValidationMessage();
                myValidationMessage.ThirdPartyAppID = "1";
                myValidationMessage.CurrentStatus = currentStatus;
                myValidationMessage.OperatingSystemBitFlag = myOS.BitFlag;
                myValidationMessage.OperatingSystemServicePack = myServicePack;
                myValidationMessage.DriveFreeSpaceBytes = myFreeSpace;
                myValidationMessage.InstalledRamBytes = myMemory;
                string myXml = myValidationMessage.ToXML();

                WebService myWebService = new WebService();
                // The service's answer replaces the locally built flags entirely, so it decides
                // the returned status.
                currentStatus = myWebService.ValidateThirdPartyInstall(myXml);

                string myMessage = string.Format("CheckNortonRequirements Returning {0}", currentStatus.ToString());
                ShowMessage(myMessage);

            }
            catch (Exception ex)
            {
                // Any failure, including a web service error, returns the flags gathered up to
                // that point.
                ShowMessage("CheckNortonRequirements Exception:", ex);
                return currentStatus;
            }

            return currentStatus;
        }

        /// <summary>
        /// This indicates if the Norton Product is Installed
        /// </summary>
        public int CheckIsInstalled(string configFileFolder, string configFileName)
        {
            // Joins folder and file name into the single config path the other overload takes.
            return this.CheckIsInstalled(Path.Combine(configFileFolder, configFileName));
        }

        /// <summary>
        /// This indicates if the Norton Product is Installed
        /// </summary>
        public int CheckIsInstalled(string configPath)
        {
            // Returns 1 when GetInstalledDate yields a value and 0 otherwise; the HKLM uninstall
            // key is not consulted, so this reflects what this tool recorded.
            int retVal = (this.GetInstalledDate(configPath).HasValue) ? 1 : 0;
            ShowMessage(string.Format("Norton Installed? {0}", retVal.ToString()));
            return retVal;
        }

        /// <summary>
        /// This uninstalls the Norton Product
        /// </summary>
        public void UnInstallNorton(string nortonStubPath, string nortonStubArguments, string configFileFolder, string configFileName)
        {
            this.UnInstallNorton(nortonStubPath, nortonStubArguments, Path.Combine(configFileFolder, configFileName));
        }

        /// <summary>
        /// This uninstalls the Norton Product
        /// </summary>
        public void UnInstallNorton(string nortonStubPath, string nortonStubArguments, string configPath)
        {
            string myMessage = string.Format("Starting UnInstallNorton:{0}NortonStubPath: {1}{0}NortonStubArguments: {2}{0}ConfigPath: {3}", 
                System.Environment.NewLine, nortonStubPath, nortonStubArguments, configPath);
            ShowMessage(myMessage);

            bool isUninstallExecuted = false;

            //Get the UninstallStrings
            string nortonUnInstallPath = this.GetNortonUnInstallString();

            // Starts with the whole uninstall string as the command; it is split only when a space
            // follows the ".exe".
            string unInstallCommand = nortonUnInstallPath;
            string unInstallArguments = string.Empty;
            try
            {
                int exeIndex = nortonUnInstallPath.IndexOf(".exe", System.StringComparison.InvariantCultureIgnoreCase);
                if (exeIndex > 0)
                {
                    int argMarkerIndex = nortonUnInstallPath.IndexOf(" ", exeIndex);
                    if (argMarkerIndex > exeIndex)
                    {
                        unInstallCommand = nortonUnInstallPath.Substring(0, exeIndex + 4);
                        unInstallArguments = nortonUnInstallPath.Substring(exeIndex + 5);
                    }
                }
            }
            catch { }

            // Strips surrounding quotes from the command; an empty uninstall string, as returned
            // when the key is missing, stays empty and skips the first attempt.
            nortonUnInstallPath = unInstallCommand.Trim('"');

            if (!string.IsNullOrEmpty(nortonUnInstallPath))
            {
                try
                {
                    //Execute the Uninstall
                    ProcessStartInfo psi = new ProcessStartInfo();
                    psi.FileName = nortonUnInstallPath;
                    if (!string.IsNullOrEmpty(unInstallArguments))
                    {
                        psi.Arguments = unInstallArguments;
                    }
                    // Unlike the install, this launch is not hidden; it waits for the uninstaller
                    // to exit before marking it executed.
                    Process p = Process.Start(psi);
                    p.WaitForExit();
                    p.Close();
                    isUninstallExecuted = true;
                }
                catch (Exception ex)
                {
                    ShowMessage("UnInstallNorton Exception:", ex);
                }
            }

            // The stub is only a fallback, run when no uninstall string was found or starting the
            // uninstaller threw.
            if ((!isUninstallExecuted) && (!string.IsNullOrEmpty(nortonStubPath)))
            {
                try
                {
                    string nortonStubFullPath = nortonStubPath;

                    // A path not found as given is retried as a name under the roaming AppData
                    // Temp folder, then under the system temp path.
                    if (!File.Exists(nortonStubFullPath))
                    {
                        string appDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Temp");
                        nortonStubFullPath = Path.Combine(appDataPath, nortonStubPath);
                        myMessage = string.Format("NortonStubPath '{0}' {1} Exist", nortonStubFullPath, (File.Exists(nortonStubFullPath) ? "Does" : "Does NOT"));
                        ShowMessage(myMessage);

                        if (!File.Exists(nortonStubFullPath))
                        {
                            appDataPath = Path.GetTempPath();
                            nortonStubFullPath = Path.Combine(appDataPath, nortonStubPath);
                            myMessage = string.Format("NortonStubPath '{0}' {1} Exist", nortonStubFullPath, (File.Exists(nortonStubFullPath) ? "Does" : "Does NOT"));
                            ShowMessage(myMessage);
                        }
                    }

                    // If no candidate path exists, nothing runs and the method goes on to clear
                    // the flag.
                    if (File.Exists(nortonStubFullPath))
                    {
                        //Execute the Uninstall
                        ProcessStartInfo psi = new ProcessStartInfo();
                        psi.FileName = nortonStubFullPath;
                        if (!string.IsNullOrEmpty(nortonStubArguments))
                        {
                            psi.Arguments = nortonStubArguments;
                        }
                        Process p = Process.Start(psi);
                        p.WaitForExit();
                        p.Close();
                    }
                }
                catch (Exception ex)
                {
                    ShowMessage("UnInstallNortonInstallerStub Exception:", ex);
                }
            }

            // The per-user flag is cleared and status -1 sent whether or not either uninstaller
            // ran.
            RemoveNortonInstalledFlag(configPath);
            TrackHit(TOOLBAR_ID, "-1", configPath);
        }

        /// <summary>
        /// This indicates that the Norton product should be considered as Removed
        /// </summary>
        public void RemoveNortonInstalledFlag(string configFileFolder, string configFileName)
        {
            RemoveNortonInstalledFlag(Path.Combine(configFileFolder, configFileName));
        }

        /// <summary>
        /// This indicates that the Norton product should be considered as Removed
        /// </summary>
        public void RemoveNortonInstalledFlag(string configPath)
        {
            // Deletes the install-date value and then the root key if it is left empty; the date
            // check below only feeds a message.
            RemoveInstalledRegistryKey(configPath);

            int retVal = (this.GetInstalledDate(configPath).HasValue) ? 1 : 0;
            ShowMessage(string.Format("Norton Installed (after remove)? {0}", retVal.ToString()));
        }

        /// <summary>
        /// This gets the computer information
        /// </summary>
        public void DisplayComputerInfo(string configPath)
        {
            // Collects the same facts the requirements check uses and shows them in a message box,
            // the one visible output in this class.
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(string.Format("Norton Installed: {0}", (this.IsNortonInstalled ? "Yes" : "No")));

            WindowsIdentity currentIdentity = WindowsIdentity.GetCurrent();
            WindowsPrincipal currentPrincipal = new WindowsPrincipal(currentIdentity);
            sb.AppendLine(string.Format("Is Administrator: {0}",
                (currentPrincipal.IsInRole(WindowsBuiltInRole.Administrator) ? "Yes" : "No")));

            OperatingSystemInfo osi = OSUtility.GetOperatingSystemInfo();
            sb.AppendLine(string.Format("Operating System: {0}", (osi == null ? "Unknown" : osi.OperatingSystemEnum.ToString())));

            ComputerInfo ci = new ComputerInfo();
            string myProgramFilesPath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
            if (myProgramFilesPath.Length == 0) myProgramFilesPath = AppDomain.CurrentDomain.BaseDirectory; // Mono on Linux: no Program Files folder
            // Same drive-root lookup as in CheckNortonRequirements.
            long myFreeSpace = ci.FreeHDSpace[Path.GetPathRoot(myProgramFilesPath)];
            sb.AppendLine(string.Format("Free Drive Space: {0}", myFreeSpace.ToString()));

            sb.AppendLine(string.Format("Installed Ram(1):{0}", ci.Memory.ToString()));

            // An error reading the assembly location just leaves the AppPath line out.
            try
            {
                sb.AppendLine(string.Format("AppPath: {0}", Assembly.GetExecutingAssembly().Location));
            }
            catch
            {
            }

            if (!string.IsNullOrEmpty(configPath))
            {
                bool hasConfigDate = false;
                try
                {
                    DateTime? configDate = this.GetInstalledDate(configPath);
                    if ((configDate.HasValue) && (configDate.HasValue))
                    {
                        sb.AppendLine(string.Format("Norton Install Date: {0}", configDate.ToString()));
                        hasConfigDate = true;
                    }
                }
                catch
                {
                }

                // Either no stored date or an error reading it prints Unknown.
                if (!hasConfigDate)
                {
                    sb.AppendLine(string.Format("Norton Install Date: Unknown"));
                }
            }
            else
            {
                sb.AppendLine(string.Format("Norton Install Date: Config Path Unknown"));
            }

            MessageBox.Show(sb.ToString());
        }

        #endregion

        #region Private Methods: General

        /// <summary>
        /// This tracks hits to the toolbar
        /// </summary>
        private void TrackHit(string toolbarID, string exitCode, string configPath)
        {
            // Sends a GET to the configured tracking URL; the response is disposed unread, and any
            // error, including the WebException thrown for a non-success HTTP status, is caught.
            try
            {
                string appBaseURL = Properties.Settings.Default.TrackingURL;
                var languageCode = System.Globalization.CultureInfo.CurrentUICulture.Name;
                var queryString = "?TBID={0}&InstallStatus={1}&Lan={2}&AffID={3}";
                // Example: toolbar "1", status "-1" and culture en-US give
                // "?TBID=1&InstallStatus=-1&Lan=en-US&AffID=AFFILIATE_ID", appended to the base
                // URL as is.
                queryString = string.Format(queryString, toolbarID, exitCode,
                    languageCode, "AFFILIATE_ID");

                WebRequest myHttpWebRequest = WebRequest.Create(appBaseURL + queryString);

                using (var myHttpWebResponse = (HttpWebResponse)myHttpWebRequest.GetResponse())
                {
                }
            }
            catch (Exception ex)
            {
                ShowMessage("TrackHit Exception:", ex);
            }
        }

        #endregion

        #region Private Methods: Norton registry keys


        /// <summary>
        /// This returns the registry key path to the Norton Product
        /// </summary>
        private string GetNortonRegistryKeyPath()
        {
            // Chooses the key path by the OS bitness that OSHelper reports.
            if (!OSHelper.Is64BitOperatingSystem)
            {
                return REGISTRY_KEY_NORTON_x86;
            }
            return REGISTRY_KEY_NORTON_x64;
        }

        /// <summary>
        /// This returns the registry key to the Norton Product
        /// </summary>
        private RegistryKey GetNortonRegistryKey()
        {
            string registryKeyPath = GetNortonRegistryKeyPath();
            // Opened read-only; null when the key is absent, and callers close a non-null key
            // themselves.
            return Registry.LocalMachine.OpenSubKey(registryKeyPath, false);
        }

        /// <summary>
        /// This indicates if the Norton registry key exists
        /// </summary>
        private bool GetNortonRegistryKeyExists()
        {
            RegistryKey myRegKey = GetNortonRegistryKey();
            bool myRet;

            if (myRegKey == null)
            {
                myRet = false;
            }
            else
            {
                myRet = true;
                // Only existence matters, so the key is closed straight away.
                myRegKey.Close();
            }

            return myRet;
        }

        /// <summary>
        /// This returns the Uninstall string for the Norton Product
        /// </summary>
        private string GetNortonUnInstallString()
        {
            RegistryKey myRegKey = GetNortonRegistryKey();
            if (myRegKey == null)
            {
                // With no key the empty string makes UnInstallNorton skip directly to the stub
                // fallback.
                return string.Empty;
            }
            string myRet = SafeValue.String(myRegKey.GetValue("UninstallString"));
            myRegKey.Close();
            return myRet;
        }

        #endregion

        #region Private Methods: Our registry keys

        #region Product Registry Keys

        /// <summary>
        /// This returns the Registry key path to our product
        /// </summary>
        private string GetInstalledRegistryKeyPath(string configPath)
        {
            string myRet;

            // The result depends only on OS bitness; both placeholders get the same name.
            if (!OSHelper.Is64BitOperatingSystem)
            {
                myRet = string.Format(REGISTRY_KEY_PRODUCT_x86, "SelroRex", "SelroRex");
            }
            else
            {
                myRet = string.Format(REGISTRY_KEY_PRODUCT_x64, "SelroRex", "SelroRex");
            }

            return myRet;
        }

        /// <summary>
        /// This gets the registry key to our product
        /// </summary>
        private RegistryKey GetInstalledRegistryKey(string configPath, bool writable)
        {
            string myRegKeyPath = GetInstalledRegistryKeyPath(configPath);
            // Opened under HKCU, so the install record belongs to the current user; null when
            // absent.
            return Registry.CurrentUser.OpenSubKey(myRegKeyPath, writable);
        }

        /// <summary>
        /// This determines if the registry key exists
        /// </summary>
        private bool GetInstalledRegistryKeyExists(string configPath)
        {
            RegistryKey myRegKey = GetInstalledRegistryKey(configPath, false);
            bool myRet;

            if (myRegKey == null)
            {
                myRet = false;
            }
            else
            {
                myRet = true;
            }

            return myRet;
        }
        #endregion

        #region Root Registry Keys

        /// <summary>
        /// This returns the Registry key path to our product
        /// </summary>
        private string GetRootRegistryKeyPath(string configPath)
        {
            string myRet;

            if (!OSHelper.Is64BitOperatingSystem)
            {
                myRet = string.Format(REGISTRY_KEY_ROOT_x86, "SelroRex");
            }
            else
            {
                myRet = string.Format(REGISTRY_KEY_ROOT_x64, "SelroRex");
            }

            return myRet;
        }

        /// <summary>
        /// This deletes the root registry key - if nothing is under it
        /// </summary>
        private bool DeleteRootRegistryKey(string configPath)
        {
            try
            {
                RegistryKey rk = GetInstalledRegistryKey(configPath, false);
                // Goes on only when the product key is missing or holds no values.
                if ((rk == null) || (rk.ValueCount == 0))
                {
                    string myRegKeyPath = this.GetRootRegistryKeyPath(configPath);
                    RegistryKey root = Registry.CurrentUser.OpenSubKey(myRegKeyPath, false);
                    // The root counts as empty when it has no values and its only subkey is the
                    // product key, or no subkeys when that key is absent; e.g. a root holding the
                    // product key and one other subkey has SubKeyCount 2, not 1, so nothing is
                    // deleted.
                    bool isNothingElse = (root != null) && (root.ValueCount == 0) && (root.SubKeyCount == ((rk == null) ? 0 : 1));
                    if (root != null) root.Close();
                    if (rk != null) rk.Close();
                    if (!isNothingElse) return false;
                    // Deletes the whole tree under HKCU, the empty product key included.
                    Registry.CurrentUser.DeleteSubKeyTree(myRegKeyPath);
                    return true;
                }
                // The product key still holds values, so the root is kept and false returned.
                rk.Close();
            }
            catch (Exception ex)
            {
                ShowMessage("DeleteRootRegistryKey Exception:", ex);
            }
            return false;
        }

        #endregion

        /// <summary>
        /// This writes our Registry Key
        /// </summary>
        private void SetInstalledDate(string configPath)
        {
            try
            {
                // Opened for writing; if the key does not exist yet the full path is created
                // below.
                RegistryKey myRegKey = GetInstalledRegistryKey(configPath, true);
                if (myRegKey == null)
                {
                    string myRegKeyPath = GetInstalledRegistryKeyPath(configPath);
                    myRegKey = Registry.CurrentUser.CreateSubKey(myRegKeyPath);
                }

                if (myRegKey != null)
                {
                    // Stored as text in the current culture's date format, then read back through
                    // SafeValue.NullableDateTime by GetInstalledDate.
                    myRegKey.SetValue("NortonInstallDate", DateTime.Now.ToString(), RegistryValueKind.String);
                    myRegKey.Close();
                }
            }
            catch (Exception ex)
            {
                ShowMessage("SetInstalledDate Exception:", ex);
            }
        }

        /// <summary>
        /// This removes the registry key that indicates we have installed Norton
        /// </summary>
        private void RemoveInstalledRegistryKey(string configPath)
        {
            try
            {
                RegistryKey myRegKey = GetInstalledRegistryKey(configPath, true);
                if (myRegKey == null)
                {
                    return;
                }

                // A missing value is tolerated because throwOnMissingValue is false.
                myRegKey.DeleteValue("NortonInstallDate", false);
                myRegKey.Close();

                // Runs after the value is deleted so the product key can be seen as empty.
                DeleteRootRegistryKey(configPath);
            }
            catch (Exception ex)
            {
                ShowMessage("RemoveInstalledRegistryKey Exception:", ex);
            }
        }

        /// <summary>
        /// This gets the date (and time) Norton was installed
        /// </summary>
        private DateTime? GetInstalledDate(string configPath)
        {
            try
            {
                RegistryKey myRegKey = GetInstalledRegistryKey(configPath, false);
                if (myRegKey == null)
                {
                    // No key means no recorded install; a read error also ends in null below.
                    return null;
                }

                DateTime? myRetVal = SafeValue.NullableDateTime(myRegKey.GetValue("NortonInstallDate"));
                myRegKey.Close();

                return myRetVal;
            }
            catch (Exception ex)
            {
                ShowMessage("GetInstalledDate Exception:", ex);
            }

            return null;
        }

        #endregion

        #region Private Methods: Messages

        private void ShowMessage(string message)
        {
        }

        private void ShowMessage(string message, Exception ex)
        {
        }
        #endregion
    }
}
