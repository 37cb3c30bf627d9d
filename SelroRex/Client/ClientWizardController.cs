using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Deployment.Application;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using SelroRex.Client.Controls.Wizard;
using SelroRex.Client.Controls.Wizard.Settings;
using SettingsPanel = SelroRex.Client.Controls.Wizard.SettingsPanel;
using SelroRex.Client.Dialogs;
using SelroRex.Client.Properties;
using SelroRex.Configuration;
using SelroRex.Exceptions;
using SelroRex.Library;
using SelroRex.Services;
using SelroRex.Services.Events;
using SyteVia.API.Services.ClientRetry;
using SyteVia.API.Types;
using SyteVia.Common;
using SyteVia.Common.Client;
using SyteVia.Common.Communication;
using SyteVia.Common.Windows.ClientUpdate;
using SyteVia.Common.Windows.UI.Wizard;
using SyteVia.DownloadManager.Library;
using SyteVia.DriverDetective.ExceptionLogging.CustomExceptions;

namespace SelroRex.Client
{
    /// <summary>
    /// Defines a client wizard controller.
    /// </summary>
    internal class ClientWizardController : WizardController
    {
        #region Initializations

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientWizardController"/> class.
        /// </summary>
        public ClientWizardController() : this(CALNELIOConfig.Instance)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientWizardController"/> class.
        /// </summary>
        /// <param name="config">The config.</param>
        public ClientWizardController(CALNELIOConfig config)
        {
            // The config must be set first, because the distributor name, product name and license
            // file name all come from it. A null config throws here.
            SetConfig(config);
            SetComputer(new ComputerInfo(GetDistributorName(),
                GetProductName(), GetConfig().LicenseFileName));
        }

        #endregion

        #region Static Members

        #region Constants

        /// <summary>
        /// Defines the phases of the client start up.
        /// </summary>
        private enum StartupPhase
        {
            /// <summary>
            /// Initializing.
            /// </summary>
            Initializing = 0,

            /// <summary>
            /// Running.
            /// </summary>
            Running = 1,

            /// <summary>
            /// Stopped.
            /// </summary>
            Stopped = 2
        }

        #endregion

        #region Static Methods

        /// <summary>
        /// Gets the API key.
        /// </summary>
        /// <returns></returns>
        public static string LoadApiKey()
        {
            string apiKey = ConfigurationManager.AppSettings["APIKey"];
            // A missing or empty setting returns the placeholder text instead of null.
            if (string.IsNullOrEmpty(apiKey)) return "YOUR_API_KEY";

            return apiKey;
        }

        /// <summary>
        /// Creates a desktop icon for the one-click deployed application if there is not one.
        /// </summary>
        private static void CreateDesktopIcon()
        {
            ApplicationDeployment ad;
            Assembly asm;
            string company = string.Empty;
            string productName = string.Empty;
            string description = string.Empty;

            AssemblyCompanyAttribute companyAttribute;
            AssemblyTitleAttribute titleAttribute;
            AssemblyDescriptionAttribute descriptionAttribute;

            // A desktop icon is created only for a network-deployed application, and only on its
            // first run.
            if (!ApplicationDeployment.IsNetworkDeployed)
                return;

            ad = ApplicationDeployment.CurrentDeployment;

            if (!ad.IsFirstRun)
                return;

            asm = Assembly.GetExecutingAssembly();
            company = string.Empty;
            productName = string.Empty;
            description = string.Empty;

            if (Attribute.IsDefined(asm, typeof(AssemblyCompanyAttribute)))
            {
                companyAttribute =
                  (AssemblyCompanyAttribute)
                  Attribute.GetCustomAttribute(asm,
                  typeof(AssemblyCompanyAttribute));
                company = companyAttribute.Company;
            }

            if (Attribute.IsDefined(asm, typeof(AssemblyTitleAttribute)))
            {
                titleAttribute =
                  (AssemblyTitleAttribute)
                  Attribute.GetCustomAttribute(asm,
                  typeof(AssemblyTitleAttribute));
                productName = titleAttribute.Title;
            }

            if (Attribute.IsDefined(asm, typeof(AssemblyDescriptionAttribute)))
            {
                descriptionAttribute = (AssemblyDescriptionAttribute)
                  Attribute.GetCustomAttribute(asm,
                  typeof(AssemblyDescriptionAttribute));
                description = descriptionAttribute.Description;
            }

            // Both company and title are needed to build the Start menu shortcut path.
            if (company == string.Empty)
                return;

            if (productName == string.Empty)
                return;

            string desktopShortcut = string.Empty;
            desktopShortcut = Environment.GetFolderPath(
              Environment.SpecialFolder.Desktop) +
              @"\" + productName + ".appref-ms";

            string programsShortcut = string.Empty;
            // For example, Programs\<company>\<title>.appref-ms.
            programsShortcut = string.Concat(
              Environment.GetFolderPath(Environment.SpecialFolder.Programs),
              @"\", company, @"\", productName, ".appref-ms");

            // Create the desktop shortcut.
            File.Copy(programsShortcut, desktopShortcut, true);
        }

        #endregion

        #endregion

        #region Fields

        private IWebProxy _proxy;
        private bool _isDebugRequested;
        private bool _isStartedAfterUpdate;
        private ComputerInfo _computerInfo;
        private bool _isRegistrationValid;
        private KeyException _registrationError;
        private KeyException.FaultCodes _registrationFault;
        private CALNELIOConfig _config;
        private DriverServiceClientRetry _driverService;
        private ManufacturerServiceClientRetry _manufacturerService;
        private PingServiceClientRetry _pingService;
        private SelroRex.Communication.ClientRetryManager _retryManager;
        private SelroRexService _forFreeService;
        private UpdateManager _clientUpdater;
        private SyteVia.Common.Communication.ClientRetryManager _updateRetryManager;
        private MachineData _machine;
        private CalnelioUserSettings _userSettings;
        private float? _dpiMultiple;
        private bool _isRunningStartupChecks;
        private bool _isInternetValidated;

        /// <summary>
        /// Occurs when the internet connection has been validated.
        /// </summary>
        public event EventHandler Connected;

        /// <summary>
        /// Occurs when the wizard dialog is ready for use.
        /// </summary>
        public event EventHandler WizardReady;

        /// <summary>
        /// Occurs when a registration key has been validated and set.
        /// </summary>
        public event ValidateRegistrationKeyCompleteEventHandler ValidatedRegistrationKey;

        /// <summary>
        /// Occurs when a registration key validation completes.
        /// </summary>
        public event ValidateRegistrationKeyCompleteEventHandler ValidatingRegistrationKey;

        /// <summary>
        /// Adds a handler to <see cref="Connected"/>.
        /// </summary>
        public void AddConnected(EventHandler value)
        {
            Connected += value;
        }

        /// <summary>
        /// Adds a handler to <see cref="ValidatedRegistrationKey"/>.
        /// </summary>
        public void AddValidatedRegistrationKey(ValidateRegistrationKeyCompleteEventHandler value)
        {
            ValidatedRegistrationKey += value;
        }

        /// <summary>
        /// Adds a handler to <see cref="ValidatingRegistrationKey"/>.
        /// </summary>
        public void AddValidatingRegistrationKey(ValidateRegistrationKeyCompleteEventHandler value)
        {
            ValidatingRegistrationKey += value;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the API key.
        /// </summary>
        /// <returns>The API key.</returns>
        public string ApiKey
        {
            get { return GetConfig().APIKey; }
        }

        /// <summary>
        /// Gets a reference to the Wizard Form to host the questions.
        /// </summary>
        /// <returns>The wizard dialog.</returns>
        public MainForm GetWizardDialog()
        {
            // Returns null when the dialog is not a MainForm, and the Show...Message methods would
            // then throw.
            return base.WizardDialog as MainForm;
        }

        /// <summary>
        /// Gets the proxy.
        /// </summary>
        /// <returns>The proxy.</returns>
        public IWebProxy GetProxy()
        {
            return _proxy;
        }

        private void SetProxy(IWebProxy value)
        {
            _proxy = value;
        }

        /// <summary>
        /// Gets a value indicating whether the debug start option was requested.
        /// </summary>
        public bool IsDebugRequested()
        {
            return _isDebugRequested;
        }

        private void SetDebugRequested(bool value)
        {
            _isDebugRequested = value;
        }

        /// <summary>
        /// Gets a value indicating whether the client was started after an update.
        /// </summary>
        public bool IsStartedAfterUpdate()
        {
            return _isStartedAfterUpdate;
        }

        private void SetStartedAfterUpdate(bool value)
        {
            _isStartedAfterUpdate = value;
        }

        /// <summary>
        /// Gets the computer info.
        /// </summary>
        /// <returns>The computer info.</returns>
        public ComputerInfo GetComputer()
        {
            return _computerInfo;
        }

        private void SetComputer(ComputerInfo value)
        {
            _computerInfo = value;
        }

        /// <summary>
        /// Gets a value indicating whether this instance has user token.
        /// </summary>
        /// <returns><c>true</c> if this instance has user token; otherwise, <c>false</c>.</returns>
        public bool HasUserToken()
        {
            // The empty GUID string "00000000-0000-0000-0000-000000000000" counts as no token, the
            // same as null or empty.
            return (!string.IsNullOrEmpty(GetComputer().UserToken) && GetComputer().UserToken != Guid.Empty.ToString());
        }

        /// <summary>
        /// Gets a value indicating whether the registration is valid.
        /// </summary>
        public bool IsRegistrationValid()
        {
            return _isRegistrationValid;
        }

        private void SetRegistrationValid(bool value)
        {
            _isRegistrationValid = value;
        }

        /// <summary>
        /// Gets the registration exception.
        /// </summary>
        public KeyException GetRegistrationError()
        {
            return _registrationError;
        }

        private void SetRegistrationError(KeyException value)
        {
            _registrationError = value;
        }

        /// <summary>
        /// Gets the fault code.
        /// </summary>
        /// <returns>The fault code.</returns>
        public KeyException.FaultCodes GetRegistrationFault()
        {
            // The stored error's own fault code takes precedence over the separately stored fault.
            if (GetRegistrationError() == null) return _registrationFault;
            return GetRegistrationError().FaultCode;
        }

        private void SetRegistrationFault(KeyException.FaultCodes value)
        {
            _registrationFault = value;
        }

        /// <summary>
        /// Gets the registration error message.
        /// </summary>
        /// <returns>The registration error message.</returns>
        public string GetRegistrationErrorMessage()
        {
            //Set License Message Appropriately
            switch (GetRegistrationFault())
            {
                case KeyException.FaultCodes.KeyInvalid:
                    return Resources.RegistrationKeyNotValid;
                case KeyException.FaultCodes.KeyExpired:
                    return Resources.RegistrationKeyExpired;
                case KeyException.FaultCodes.ExceedConcurrent:
                    return Resources.RegistrationExceededLicenses;
                case KeyException.FaultCodes.MaxActivations:
                    return Resources.RegistrationKeyLocked;
                case KeyException.FaultCodes.KeyNotActivated:
                    return Resources.RegistrationKeyNotActivated;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Gets the config.
        /// </summary>
        /// <returns>The config.</returns>
        public CALNELIOConfig GetConfig()
        {
            return _config;
        }

        private void SetConfig(CALNELIOConfig value)
        {
            _config = value;
        }

        /// <summary>
        /// Gets a value indicating whether this instance has a static config.
        /// </summary>
        public bool HasConfig()
        {
            return GetConfig() != null;
        }

        /// <summary>
        /// Gets the distributor.
        /// </summary>
        /// <returns>The distributor.</returns>
        public string GetDistributorName()
        {
            return GetConfig().DistributorName;
        }

        /// <summary>
        /// Gets the distributor URL.
        /// </summary>
        /// <returns>The distributor URL.</returns>
        public string GetDistributorUrl()
        {
            return GetConfig().DistributorURL;
        }

        /// <summary>
        /// Gets the name of the product.
        /// </summary>
        /// <returns>The name of the product.</returns>
        public string GetProductName()
        {
            return GetConfig().ProductName;
        }

        /// <summary>
        /// Gets the driver service.
        /// </summary>
        /// <returns>The driver service.</returns>
        public DriverServiceClientRetry GetDriverService()
        {
            // Throws until ValidateInternetConnection(true) has succeeded. The service is created
            // once, and its Retry handler is attached only at creation.
            if (!IsInternetValidated())
            {
                throw new System.ApplicationException("Attempt to access DriverService prior to internet connection validation.");
            }

            if (_driverService == null)
            {
                _driverService = DriverServiceClientRetry.CreateDriverService();

                _driverService.Retry += driverService_Retry;
            }

            return _driverService;
        }

        /// <summary>
        /// Gets the manufacturer service.
        /// </summary>
        /// <returns>The manufacturer service.</returns>
        public ManufacturerServiceClientRetry GetManufacturerService()
        {
            // Same rule as the driver service: validation first, one instance, one Retry
            // subscription.
            if (!IsInternetValidated())
            {
                throw new System.ApplicationException("Attempt to access ManufacturerService prior to internet connection validation.");
            }

            if (_manufacturerService == null)
            {
                _manufacturerService = ManufacturerServiceClientRetry.CreateManufacturerService();

                _manufacturerService.Retry += manufacturerService_Retry;
            }

            return _manufacturerService;
        }

        /// <summary>
        /// Gets the ping service.
        /// </summary>
        /// <returns>The ping service.</returns>
        public PingServiceClientRetry GetPingService()
        {
            if (!IsInternetValidated())
            {
                throw new System.ApplicationException("Attempt to access PingService prior to internet connection validation.");
            }

            if (_pingService == null)
            {
                _pingService = PingServiceClientRetry.CreatePingService();

                _pingService.Retry += pingService_Retry;
            }

            return _pingService;
        }

        /// <summary>
        /// Gets the client retry manager.
        /// </summary>
        /// <returns>The client retry manager.</returns>
        public SelroRex.Communication.ClientRetryManager GetRetryManager()
        {
            // Created on first use, so callers always receive an instance.
            if (_retryManager == null)
            {
                _retryManager = new SelroRex.Communication.ClientRetryManager(GetDistributorName(),
                    GetProductName());
            }

            return _retryManager;
        }

        /// <summary>
        /// Gets the selrorex service.
        /// </summary>
        /// <returns>The selrorex service.</returns>
        public SelroRexService GetForFreeService()
        {
            if (!IsInternetValidated())
            {
                throw new System.ApplicationException("Attempt to access SelroRexService prior to internet connection validation.");
            }

            if (_forFreeService == null)
            {
                // Both the retry and the key-validation events are attached once, when the service
                // is created.
                _forFreeService = new SelroRexService();

                _forFreeService.Retry += calnelioService_Retry;
                _forFreeService.ValidateRegistrationKeyComplete += calnelioService_ValidateRegistrationKeyComplete;
            }

            return _forFreeService;
        }

        /// <summary>
        /// Gets the update manager.
        /// </summary>
        /// <returns>The update manager.</returns>
        public UpdateManager GetClientUpdater()
        {
            if (!IsInternetValidated())
            {
                throw new System.ApplicationException("Attempt to access UpdateManager prior to internet connection validation.");
            }

            if (_clientUpdater == null)
            {
                // Shares one update retry manager, itself created lazily from the distributor and
                // product names.
                _clientUpdater = new UpdateManager(GetConfig(), GetUpdateRetryManager());

                _clientUpdater.Retry += updateManager_Retry;
                _clientUpdater.UpdateFound += updateManager_UpdateFound;
            }

            return _clientUpdater;
        }

        /// <summary>
        /// Gets the update retry manager.
        /// </summary>
        /// <returns>The update retry manager.</returns>
        private SyteVia.Common.Communication.ClientRetryManager GetUpdateRetryManager()
        {
            if (_updateRetryManager == null)
            {
                _updateRetryManager = new SyteVia.Common.Communication.ClientRetryManager(GetDistributorName(),
                    GetProductName());
            }

            return _updateRetryManager;
        }

        /// <summary>
        /// Gets the machine data.
        /// </summary>
        /// <returns>The machine data.</returns>
        public MachineData GetMachine()
        {
            return _machine;
        }

        /// <summary>
        /// Sets the machine data.
        /// </summary>
        /// <param name="value">The machine data.</param>
        public void SetMachine(MachineData value)
        {
            _machine = value;
        }

        /// <summary>
        /// Gets a value indicating whether this instance has machine info.
        /// </summary>
        public bool HasMachine()
        {
            return GetMachine() != null;
        }

        /// <summary>
        /// Gets the user settings.
        /// </summary>
        /// <returns>The user settings.</returns>
        public CalnelioUserSettings GetUserSettings()
        {
            if (_userSettings == null)
            {
                _userSettings = CreateUserSettings();
            }

            return _userSettings;
        }

        /// <summary>
        /// Gets the DPI multiple.
        /// </summary>
        /// <returns>The DPI multiple.</returns>
        public float GetDpiMultiple()
        {
            // Computed once from the wizard form and cached, so later DPI changes are not picked
            // up.
            if (!_dpiMultiple.HasValue)
            {
                _dpiMultiple = GraphicsUtility.GetDPIMultiple(base.WizardForm);
            }

            return _dpiMultiple.Value;
        }

        /// <summary>
        /// Gets a value indicating whether the internet connection has been validated.
        /// </summary>
        public bool IsInternetValidated()
        {
            return _isInternetValidated;
        }

        /// <summary>
        /// Changes the internet validation state and runs the start up checks when it becomes validated.
        /// </summary>
        /// <param name="value">if set to <c>true</c> [value].</param>
        public void ValidateInternetConnection(bool value)
        {
            // Startup checks run only on a false-to-true change, so repeated calls with true do
            // nothing more. The flag is set before the checks because every service getter throws
            // while it is false.
            bool runChecks = !_isInternetValidated && value;
            _isInternetValidated = value;

            if (!runChecks) return;

            if (RunStartupChecks()) return;

            // A failed check puts the flag back to false, so a later call with true runs the
            // checks again. If RunStartupChecks throws instead, the flag stays true.
            _isInternetValidated = false;
        }

        #endregion

        #region Extensions

        /// <summary>
        /// Creates the user settings.
        /// </summary>
        /// <returns></returns>
        public CalnelioUserSettings CreateUserSettings()
        {
            return new CalnelioUserSettings(GetDistributorName(), GetProductName());
        }

        /// <summary>
        /// Creates the proxy settings.
        /// </summary>
        /// <returns></returns>
        public ProxySettings CreateProxySettings()
        {
            return new ProxySettings(GetDistributorName(), GetProductName());
        }

        /// <summary>
        /// Converts the code to display.
        /// </summary>
        /// <param name="code">The code.</param>
        /// <returns></returns>
        public string ToUrlSlug(string code)
        {
            // For example, "Model X 2" becomes "model-x-2". The case conversion uses the current
            // culture, and a null code throws.
            return code.Replace(" ", "-").ToLower();
        }

        /// <summary>
        /// Rives code for display.
        /// </summary>
        /// <param name="code">The code.</param>
        /// <returns></returns>
        public string FromUrlSlug(string code)
        {
            // For example, "model-x-2" becomes "MODEL X 2". The round trip does not restore the
            // original case or any original hyphens.
            return code.Replace("-", " ").ToUpper();
        }

        /// <summary>
        /// Navigates to panel.
        /// </summary>
        /// <param name="panel">The panel.</param>
        public void NavigateToPanel(IWizardPanel panel)
        {
            OnNavigatedToPanel(panel);
        }

        /// <summary>
        /// Sets the default proxy.
        /// </summary>
        /// <returns></returns>
        public bool SetDefaultProxy()
        {
            return ProxyUtility.SetDefaultProxy(string.Empty, null);
        }

        /// <summary>
        /// Sets the proxy.
        /// </summary>
        /// <param name="proxySettings">The proxy settings.</param>
        /// <returns></returns>
        public bool ApplyProxySettings(ProxySettings proxySettings)
        {
            return ProxyUtility.SetProxy(proxySettings);
        }

        /// <summary>
        /// Clears the retry table.
        /// </summary>
        public void ResetRetryManager()
        {
            // GetRetryManager returns the existing instance here, since the field is not null.
            // Dropping it afterwards makes the next call build a new manager.
            if (_retryManager != null)
            {
                GetRetryManager().ClearRetryTable();
                _retryManager = null;
            }
        }

        /// <summary>
        /// Displayes the update successful and reboot.
        /// </summary>
        public void ShowUpdateRestartMessage()
        {
            GetWizardDialog().ShowBalloonTip(string.Format(Resources.UpdateSuccessfulRestart, GetProductName()));
        }

        /// <summary>
        /// Displayes the update successful.
        /// </summary>
        public void ShowUpdateSuccessMessage()
        {
            GetWizardDialog().ShowBalloonTip(string.Format(Resources.UpdateSuccessful, GetProductName()));
        }

        /// <summary>
        /// Displayes the update not found.
        /// </summary>
        public void ShowUpdateNotFoundMessage()
        {
            GetWizardDialog().ShowBalloonTip(string.Format(Resources.UpdateNotFound, GetProductName()));
        }

        /// <summary>
        /// Displayes the update canceled.
        /// </summary>
        public void ShowUpdateCanceledMessage()
        {
            GetWizardDialog().ShowBalloonTip(string.Format(Resources.UpdateCanceled, GetProductName()));
        }

        /// <summary>
        /// Displayes the update error.
        /// </summary>
        public void ShowUpdateErrorMessage()
        {
            GetWizardDialog().ShowBalloonTip(string.Format(Resources.UpdateError, GetProductName(), GetDistributorUrl()));
        }

        /// <summary>
        /// Shows the registration dialog when there is no user token.
        /// </summary>
        public void ShowRegistrationDialog()
        {
            if (HasUserToken())
            {
                return;
            }

            // The dialog is shown only when no user token exists.
            using (var registrationDialog = new RegistrationDialog(this))
            {
                registrationDialog.ShowDialog();
            }
        }

        #endregion

        #endregion

        #region Public Methods

        #region Initialization

        /// <summary>
        /// Called when [initialize].
        /// </summary>
        protected override bool OnInitializing()
        {
            bool connected;
            Type settingsPage;

            // The exception handlers are attached before anything else, so failures later in
            // start-up, including ApplicationUpdateRequiredException, reach them. CatchException
            // mode must be set before any window is created.
            System.Windows.Forms.Application.ThreadException += OnThreadException;
            System.Windows.Forms.Application.SetUnhandledExceptionMode(System.Windows.Forms.UnhandledExceptionMode.CatchException, false);
            System.AppDomain.CurrentDomain.UnhandledException += OnUnhandledException;

            //Don't use the legacy text renderer
            System.Windows.Forms.Application.EnableVisualStyles();
            // This must also run before any control exists, which means before MainForm is built
            // below.
            System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);

            // No desktop icon is created while a debugger is attached.
            if (!Debugger.IsAttached)
            {
                CreateDesktopIcon();
            }

            ParseCommandLine();
            //Raise the limit of concurrent connections to 6 from 2 to increase throughput.
            ServicePointManager.DefaultConnectionLimit = 6;

            // This callback is process-wide and applies to every HTTPS request the client makes,
            // not only web service calls.
            ServicePointManager.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(WebservicesCertficateValidation.ValidateServerCertificate);

            connected = false;

            // The default proxy is captured before any saved or default proxy setting is applied
            // below.
            SetProxy(WebRequest.DefaultWebProxy);

            //Check Proxy Defaults:
            if (GetUserSettings().ProxySettings != null && GetUserSettings().ProxySettings.IsActive)
            {
                try
                {
                    //Try it
                    if (ApplyProxySettings(GetUserSettings().ProxySettings))
                    {
                        ValidateInternetConnection(true);
                        connected = IsInternetValidated();
                    }
                }
                catch (System.Net.WebException)
                {
                    //If if fails, try setting proxy to none and continue
                    try
                    {
                        // Turning the proxy setting off and saving it makes the next start skip
                        // the failing proxy. Save errors are ignored.
                        GetUserSettings().ProxySettings.IsActive = false;
                        GetUserSettings().ProxySettings.Save();
                    }
                    catch { }

                    System.Windows.Forms.MessageBox.Show(Resources.ProxyConnectFailRevertDefaultMessage,
                        GetProductName());
                }
            }

            settingsPage = null;

            // Falls back to the default proxy when no active saved proxy exists, when it failed,
            // or when startup checks failed with it.
            if (!connected)
            {
                try
                {
                    if (SetDefaultProxy())
                    {
                        ValidateInternetConnection(true);
                        connected = IsInternetValidated();
                    }
                }
                catch (System.Net.WebException)
                {
                    // A connection failure here makes the wizard open on the settings detail page
                    // instead of its normal start.
                    settingsPage = typeof(SettingsDetailPanel);

                    System.Windows.Forms.MessageBox.Show(Resources.ConnectFailMessage,
                     GetProductName());
                }
            }

            var mainForm = new MainForm(this);
            mainForm.SetNavigationEnabled(false);
            SetDialog(mainForm);

            // The name strings must match those passed to NavigateTo and checked in
            // OnNavigatedToPanel. The string arguments chain welcome to scan to results.
            base.AddPanel(new SettingsPanel(this, "settings", null, null, false));
            base.AddPanel(new SystemInfoPanel(this, "welcome", null, "scan", false));
            base.AddPanel(new ScanPanel(this, "scan", "welcome", "results", false));
            base.AddPanel(new ResultsPanel(this, "results", "scan", null, true));

            if (settingsPage != null)
            {
                base.StartWizard("settings", settingsPage);
            }
            else
            {
                base.StartWizard();
            }

            return true;
        }

        #endregion

        /// <summary>
        /// Shows the registration error.
        /// </summary>
        /// <param name="showWarningForFailures">if set to <c>true</c> [show warning for failures].</param>
        /// <returns></returns>
        public bool ShowRegistrationError(bool showWarningForFailures)
        {
            // No message box appears when the fault has no text. The return value is the validity
            // flag either way.
            if (!IsRegistrationValid() && showWarningForFailures && !string.IsNullOrEmpty(GetRegistrationErrorMessage()))
            {
                string helpFileName = string.Format(Resources.HelpFileName, GetConfig().HelpFileName);
                System.Windows.Forms.MessageBox.Show(GetRegistrationErrorMessage(), Resources.RegistrationKeyErrorGeneric, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button2, 0, Path.Combine(System.Windows.Forms.Application.StartupPath, helpFileName), Resources.HelpRegister);
            }

            return _isRegistrationValid;
        }

        #region Abstract Public Method Implementations

        #region WizardController

        /// <summary>
        /// Called when [wizard starting].
        /// </summary>
        /// <param name="e">The <see cref="System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
        protected override void OnWizardStarting(System.ComponentModel.CancelEventArgs e)
        {
            base.OnWizardStarting(e);

            //Finish Up:
            var form = base.WizardForm;
            // The resource is "width,height", for example "800,600". A malformed value is ignored
            // and the designer size is kept.
            string defaultSize = Resources.MainFormDefaultSize;
            if (!String.IsNullOrEmpty(defaultSize))
            {
                try
                {
                    string[] parts = defaultSize.Split(',');
                    var formSize = new Size(Convert.ToInt32(parts[0].Trim()), Convert.ToInt32(parts[1].Trim()));
                    form.Size = formSize;
                    form.MinimumSize = formSize;
                }
                catch { } //Let system handle InvalidCastException
            }

            // Set the min size to current size, per DPI's setting
            float dpiMultiple = GraphicsUtility.GetDPIMultiple(form);
            // Scales the minimum size by DPI, so 800x600 at a multiple of 1.25 becomes 1000x750.
            // This also happens when parsing above failed, and then uses the existing minimum
            // size.
            form.MinimumSize = new Size((int)(form.MinimumSize.Width * dpiMultiple), (int)(form.MinimumSize.Height * dpiMultiple));

            //Set other initial stuff from config
            string mainFormRectangle = GetUserSettings().LastRectangle;
            // Expects the "left,top,width,height" form written in OnWizardClosing. Fewer than four
            // parts, or non-numeric parts, throw here.
            string[] bounds = mainFormRectangle.Split(','); //Need left, top, width, height
            int windowTop = Convert.ToInt32(bounds[1]);
            int windowLeft = Convert.ToInt32(bounds[0]);
            int windowWidth = Convert.ToInt32(bounds[2]);
            int windowHeight = Convert.ToInt32(bounds[3]);
        }

        /// <summary>
        /// Called when wizard dialog is shown.
        /// </summary>
        protected override void OnWizardDialogShown()
        {
            base.OnWizardDialogShown();

            // Before validation, ShowDialogOnIdle is left to RunStartupChecks, which calls it once
            // the dialog is shown and the connection is validated.
            if (!IsInternetValidated()) return;

            ShowDialogOnIdle();
        }

        /// <summary>
        /// Called when wizard is started.
        /// </summary>
        protected override void OnWizardStarted()
        {
            base.OnWizardStarted();
            base.WizardForm.Activate();
        }

        /// <summary>
        /// Called when the wizard is closing. Saves the window position and detaches the exception handlers.
        /// </summary>
        /// <param name="e">The <see cref="System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
        protected override void OnWizardClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnWizardClosing(e);

            // Nothing is saved and the handlers stay attached when closing was cancelled.
            if (e.Cancel) return;

            var form = base.WizardForm;
            // Stored as "left,top,width,height", for example "100,50,800,600".
            string rectangle = string.Format("{0},{1},{2},{3}",
                form.Location.X.ToString(), form.Location.Y.ToString(),
                form.Width.ToString(), form.Height.ToString());

            // Reload runs before the assignment, so it cannot discard the new rectangle.
            GetUserSettings().Reload();
            GetUserSettings().LastRectangle = rectangle;
            GetUserSettings().Save();

            // Detaches the handlers attached in OnInitializing. After this, a thread exception no
            // longer goes through OnThreadException.
            System.Windows.Forms.Application.ThreadException -= OnThreadException;
            System.AppDomain.CurrentDomain.UnhandledException -= OnUnhandledException;
        }

        /// <summary>
        /// Called when [navigated to panel].
        /// </summary>
        /// <param name="panel">The panel.</param>
        protected override void OnNavigatedToPanel(IWizardPanel panel)
        {
            base.OnNavigatedToPanel(panel);

            // Updates are checked only on the welcome panel, and only once the dialog is shown.
            // Every failure is turned into ApplicationUpdateRequiredException, which ends the
            // client.
            if (!base.IsWizardDialogShown) return;
            if (panel.NavigateName != "welcome") return;

            try
            {
                CheckForUpdates();
            }
            catch (ApplicationUpdateRequiredException ex)
            {
                throw ex;
            }
            catch (WebException ex)
            {
                ExceptionUtility.HandleException(ex, "Client");
                if (GetRetryManager() != null && GetRetryManager().IsWebServiceException(ex))
                {
                    throw new ApplicationUpdateRequiredException(new WebServiceConnectionException(ex));
                }
                throw new ApplicationUpdateRequiredException(new WebConnectionException(ex));
            }
            catch (Exception ex)
            {
                ExceptionUtility.HandleException(ex, "Client");
                throw new ApplicationUpdateRequiredException(ex);
            }
        }

        #endregion

        /// <summary>
        /// Navigates to the settings panel after an error.
        /// </summary>
        /// <param name="ex">The ex.</param>
        protected virtual void NavigateToSettingsOnError(Exception ex)
        {
            // Does nothing when no panels have been added yet. If navigation to settings fails,
            // the client shuts down.
            if (base.Panels.Count > 0)
            {
                try
                {
                    Type settingsPage = typeof(SettingsDetailPanel);
                    base.NavigateTo("settings", settingsPage);
                }
                catch
                {
                    Shutdown();
                }
            }
        }

        /// <summary>
        /// Runs the checks once the internet connection is available.
        /// </summary>
        protected virtual bool RunStartupChecks()
        {
            _isRunningStartupChecks = true;

            try
            {
                if (!Debugger.IsAttached)
                {
                    try
                    {
                        //Check for product updates
                        if (!HasConfig() || GetConfig().HasSmartClient)
                        {
                            GetClientUpdater().PollForUpdate(base.WizardForm);
                        }
                    }
                    catch (ApplicationUpdateRequiredException ex)
                    {
                        throw ex;
                    }
                    catch (WebException ex)
                    {
                        ExceptionUtility.HandleException(ex, "Client");
                        if (GetRetryManager() != null && GetRetryManager().IsWebServiceException(ex))
                            throw new ApplicationUpdateRequiredException(new WebServiceConnectionException(ex));
                        throw new ApplicationUpdateRequiredException(new WebConnectionException(ex));
                    }
                    catch (Exception ex)
                    {
                        ExceptionUtility.HandleException(ex, "Client");
                        throw new ApplicationUpdateRequiredException(ex);
                    }
                }

                // Non-network failures from Connected handlers are logged and make the method
                // return false instead of throwing. A WebException is wrapped and propagates.
                Exception connectedException = null;
                try
                {
                    if (Connected != null)
                    {
                        Connected(this, EventArgs.Empty);
                    }
                }
                catch (WebException ex)
                {
                    if (GetRetryManager() != null && GetRetryManager().IsWebServiceException(ex))
                        throw new WebServiceConnectionException(ex);
                    throw new WebConnectionException(ex);
                }
                catch (Exception ex)
                {
                    ExceptionUtility.HandleException(ex, "Client");
                    connectedException = ex;
                }

                Exception dialogException = null;
                try
                {
                    // If the dialog is not shown yet, OnWizardDialogShown calls ShowDialogOnIdle
                    // later, so this step only covers a dialog that is already visible.
                    if (base.IsWizardDialogShown)
                    {
                        ShowDialogOnIdle();
                    }
                }
                catch (ApplicationUpdateRequiredException ex)
                {
                    throw ex;
                }
                catch (WebException ex)
                {
                    if (GetRetryManager() != null && GetRetryManager().IsWebServiceException(ex))
                        throw new WebServiceConnectionException(ex);
                    throw new WebConnectionException(ex);
                }
                catch (Exception ex)
                {
                    dialogException = ex;
                }

                // Both results are checked only after both steps have run, so a failing Connected
                // handler does not stop the dialog step.
                if (connectedException != null) return false;
                if (dialogException != null) return false;

                return true;
            }
            finally
            {
                // Cleared even when the checks throw.
                _isRunningStartupChecks = false;
            }
        }

        /// <summary>
        /// Checks for updates and prepares the dialog to finish start up when the application is idle.
        /// </summary>
        protected virtual void ShowDialogOnIdle()
        {
            try
            {
                CheckForUpdates();
            }
            catch (ApplicationUpdateRequiredException ex)
            {
                throw ex;
            }
            catch (WebException ex)
            {
                ExceptionUtility.HandleException(ex, "Client");
                if ((GetRetryManager() != null) && GetRetryManager().IsWebServiceException(ex))
                {
                    throw new ApplicationUpdateRequiredException(new WebServiceConnectionException(ex));
                }
                throw new ApplicationUpdateRequiredException(new WebConnectionException(ex));
            }
            catch (Exception ex)
            {
                throw new ApplicationUpdateRequiredException(ex);
            }

            // Reached only when CheckForUpdates returned without throwing, so the idle handler and
            // the enabled panel are never set up while an update is pending.
            System.Windows.Forms.Application.Idle += Application_Idle;
            ((MainForm)base.WizardDialog).SetPanelEnabled(true);

            if (WizardReady != null)
            {
                WizardReady(this, EventArgs.Empty);
            }
        }

        #endregion

        #endregion

        #region Private Methods

        #region Initialization

        /// <summary>
        /// Shows the navigation dialog and navigates according to the choice.
        /// </summary>
        /// <returns><c>true</c> if the idle processing should stop; otherwise, <c>false</c>.</returns>
        private bool ShowNavigationDialog()
        {
            using (var navigationDialog = new NavigationDialog(this))
            {
                DialogResult result = navigationDialog.ShowDialog(base.WizardDialog);

                switch (result)
                {
                    case DialogResult.OK:
                        // System info is refreshed before moving on to the scan panel.
                        if (base.ActivePanel is SystemInfoPanel)
                        {
                            ((SystemInfoPanel)base.ActivePanel).RefreshSystemInfo();
                        }
                        base.NavigateTo("scan");
                        return false;
                    case DialogResult.Cancel:
                        // Returning true stops the rest of the idle processing in
                        // Application_Idle.
                        return true;
                    case DialogResult.Abort:
                        Shutdown();
                        return true;
                    case DialogResult.Yes:
                        base.NavigateTo("settings");
                        return false;
                    default:
                        return true;
                }
            }
        }

        /// <summary>
        /// Initializes this instance from the command line arguments.
        /// </summary>
        private void ParseCommandLine()
        {
            string[] commandLineArgs = Environment.GetCommandLineArgs();
            var args = new List<string>(commandLineArgs);

            // The first argument is the executable path, so a count of one means no user
            // arguments. Arguments match only as whole, case-sensitive words.
            if (args.Count <= 1) return;

            if (args.IndexOf("debug") != -1)
            {
                SetDebugRequested(true);
            }

            if (args.IndexOf("updated") == -1) return;

            SetStartedAfterUpdate(true);
        }

        #endregion

        /// <summary>
        /// Checks for updates.
        /// </summary>
        private bool CheckForUpdates()
        {
            // Never returns false. It returns true when there is nothing to do, and otherwise
            // always throws ApplicationUpdateRequiredException. That happens both after the
            // updater is launched and when the user declines, so the thread exception handler ends
            // the client either way.
            ApplicationUpdateRequiredException exception = null;

            if (!base.IsWizardDialogShown) return true;
            // Must come before the HasUpdate check, because GetClientUpdater throws until the
            // internet connection has been validated.
            if (!IsInternetValidated()) return true;
            if (!GetClientUpdater().HasUpdate) return true;
            if (base.WizardForm.IsDisposed) return true;
            if (Debugger.IsAttached) return true;

            if (base.WizardForm != null)
            {
                // The form is disabled while the confirmation dialog is open and is not re-enabled
                // here, since every path past this point throws.
                base.WizardForm.Enabled = false;
            }

            UpdateConfirm updateConfirm = new UpdateConfirm(GetConfig());
            if (updateConfirm.ShowDialog(base.WizardForm) == DialogResult.OK)
            {
                try
                {
                    // The config path is quoted so a path with spaces reaches the updater as one
                    // argument.
                    var args = string.Format("\"{0}\"", GetConfig().FileFullName);
                    args = SyteVia.Common.Client.ClientUtility.AppendDebugRequestedString(args);

                    var updateProcess = new Process();
                    var processStartInfo = new ProcessStartInfo(Path.Combine(System.Windows.Forms.Application.StartupPath, "SyteVia.ClientUpdater.exe"));
                    processStartInfo.UseShellExecute = true;
                    processStartInfo.ErrorDialog = true;
                    processStartInfo.ErrorDialogParentHandle = base.WizardForm.Handle;
                    processStartInfo.Arguments = args;
                    // The "runas" verb only takes effect with UseShellExecute set. If elevation is
                    // refused or the start fails, Start throws Win32Exception, which is caught
                    // below with its NativeErrorCode kept in Data.
                    processStartInfo.Verb = "runas";

                    // Without EnableRaisingEvents, the Exited handler is never called.
                    updateProcess.EnableRaisingEvents = true;
                    updateProcess.StartInfo = processStartInfo;
                    updateProcess.Exited += updateProcess_Exited;
                    updateProcess.Start();
                    // Blocks the UI thread for 2.5 seconds after the updater starts, before the
                    // exception below shuts the client down.
                    System.Threading.Thread.Sleep(2500);
                }
                catch (Win32Exception ex)
                {
                    exception = new ApplicationUpdateRequiredException(ex);
                    exception.Data.Add("NativeErrorCode", ex.NativeErrorCode);
                }
                catch (Exception ex)
                {
                    exception = new ApplicationUpdateRequiredException(ex);
                }
            }

            // Declining the update also ends up here, so the client never keeps running past a
            // found update.
            if (exception == null)
            {
                exception = new ApplicationUpdateRequiredException();
            }

            throw exception;
        }

        /// <summary>
        /// Handles the <see cref="T:System.Threading.ThreadExceptionEventHandler"/>
        /// event.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">The event data.</param>
        private static void OnThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            var endApplication = false;

            // Failures while logging are swallowed, so the exit below still happens.
            try
            {
                var logException = false;

                // ApplicationUpdateRequiredException is the signal to exit and is not logged.
                if (e.Exception is ApplicationUpdateRequiredException)
                {
                    endApplication = true;
                }
                else if (e.Exception is Win32Exception)
                {
                    // A Win32Exception with native code 1223 is neither logged nor allowed to end
                    // the application. Other native codes are logged with the code attached.
                    if (((Win32Exception)e.Exception).NativeErrorCode != 1223)
                    {
                        e.Exception.Data.Add("NativeErrorCode", ((Win32Exception)e.Exception).NativeErrorCode.ToString());
                        logException = true;
                    }
                }
                else
                {
                    logException = true;
                }

                if (logException)
                {
                    SyteVia.Common.Client.ClientUtility.PauseForDebugRequested("SelroRex Client");
                    var extendedProperties = new SyteVia.DriverDetective.ExceptionLogging.ExtendedPropertyCollection();
                    extendedProperties.Add("ThreadException", "Yes");
                    ExceptionUtility.HandleException(e.Exception, "Client", extendedProperties);
                }
            }
            catch
            {
            }

            // Only ApplicationUpdateRequiredException ends the application. Every other thread
            // exception lets it keep running.
            if (!endApplication) return;

            try
            {
                System.Windows.Forms.Application.ExitThread();
                System.Windows.Forms.Application.Exit();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Handles the <see cref="T:System.UnhandledExceptionEventArgs"/>
        /// instance containing the event data.
        /// </summary>
        /// <param name="sender">
        /// Sender.
        /// </param>
        /// <param name="e">The event data.</param>
        private void OnUnhandledException(object sender, System.UnhandledExceptionEventArgs e)
        {
            try
            {
                if (!(e.ExceptionObject is ApplicationUpdateRequiredException))
                {
                    SyteVia.Common.Client.ClientUtility.PauseForDebugRequested("SelroRex Client");
                    var extendedProperties = new SyteVia.DriverDetective.ExceptionLogging.ExtendedPropertyCollection();
                    extendedProperties.Add("UnhandledException", "Yes");
                    // If ExceptionObject is not an Exception, this cast throws. The empty catch
                    // swallows it so Shutdown still runs.
                    ExceptionUtility.HandleException((Exception)e.ExceptionObject, "Client", extendedProperties);
                }
            }
            catch
            {
            }

            try
            {
                // Every unhandled exception ends the application, whether or not it was logged.
                Shutdown();
            }
            catch
            {
                // Last ditch effort to end app.
                System.Windows.Forms.Application.Exit();
            }
        }

        #region Wizard Events

        /// <summary>
        /// Handles the Idle event of the Application control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void Application_Idle(object sender, System.EventArgs e)
        {
            try
            {
                try
                {
                    // Idle fires again and again, so the handler removes itself first and the body
                    // runs once per subscription.
                    System.Windows.Forms.Application.Idle -= Application_Idle;

                    // Sleeps on the UI thread in 500 ms steps until the wizard reports it is
                    // initialized. No messages are pumped meanwhile.
                    while (!base.IsWizardInitialized)
                    {
                        Thread.Sleep(500);
                    }

                    // FirstRun is cleared only after the request succeeds. Any failure leaves it
                    // true, so the request is tried again on the next start. The response is only
                    // opened and disposed.
                    if (GetUserSettings().FirstRun)
                    {
                        try
                        {
                            string trackingQuery = string.Empty;
                            if (HasConfig())
                            {
                                trackingQuery = GetConfig().TrackingQS;
                            }

                            // The tracking query is appended as it is, so it must carry its own
                            // separator.
                            WebRequest request = WebRequest.Create(Resources.NewInstallURI + (string.IsNullOrEmpty(trackingQuery) ? "" : trackingQuery));
                            using (var response = (HttpWebResponse)request.GetResponse())
                            {
                            }

                            GetUserSettings().FirstRun = false;
                        }
                        catch
                        {
                        }
                    }

                    // Stored heuristics with no match, or a partial match on a laptop, are dropped
                    // so that fresh data is fetched below.
                    if (GetUserSettings().MachineHeuristics != null &&
                        (GetUserSettings().MachineHeuristics.MatchType == MachineHeuristics.MatchTypes.NoMatch ||
                        (GetUserSettings().MachineHeuristics.MatchType == MachineHeuristics.MatchTypes.Partial &&
                        GetUserSettings().MachineHeuristics.ProductLineData.IsLaptop)))
                    {
                        GetUserSettings().MachineHeuristics = null;
                    }

                    if (GetUserSettings().MachineHeuristics == null)
                    {
                        // Needs a validated internet connection, because GetManufacturerService
                        // throws otherwise.
                        GetUserSettings().MachineHeuristics = GetManufacturerService().GetMachineHeuristics(ApiKey, GetComputer().UserToken, GetComputer().MachineToken, GetComputer().Manufacturer, GetComputer().Model);

                        if (base.ActivePanel is SystemInfoPanel)
                        {
                            ((SystemInfoPanel)base.ActivePanel).RefreshSystemInfo();
                        }
                    }

                    // Without machine heuristics the client cannot continue and shuts down.
                    if (GetUserSettings().MachineHeuristics == null)
                    {
                        if (Debugger.IsAttached)
                        {
                            MessageBox.Show("Application exiting due to missing machine information.");
                        }

                        Shutdown();
                        return;
                    }

                    if (string.IsNullOrEmpty(GetUserSettings().DownloadManagerSettings.DownloadLocation))
                    {
                        GetUserSettings().DownloadManagerSettings.DownloadLocation = DmHelper.GetDefaultDownloadFolder(GetDistributorName(), GetProductName());
                    }

                    // The same condition as above, now tested against the freshly fetched data. A
                    // true result from the dialog stops the rest of the idle work.
                    if (GetUserSettings().MachineHeuristics.MatchType == MachineHeuristics.MatchTypes.NoMatch ||
                        (GetUserSettings().MachineHeuristics.MatchType == MachineHeuristics.MatchTypes.Partial &&
                        GetUserSettings().MachineHeuristics.ProductLineData.IsLaptop))
                    {
                        if (ShowNavigationDialog())
                        {
                            return;
                        }
                    }

                    if (GetUserSettings().HasPendingUpdate)
                    {
                        GetUserSettings().HasPendingUpdate = false;
                    }

                    if (IsStartedAfterUpdate())
                    {
                        ShowUpdateSuccessMessage();
                    }
                }
                catch (Exception ex)
                {
                    // Any failure in the idle work is logged and ends the client.
                    ExceptionUtility.HandleException(ex, "Client");
                    Shutdown();
                }
            }
            finally
            {
                try
                {
                    // Settings are saved even after Shutdown or an early return. Save errors are
                    // ignored.
                    GetUserSettings().Save();
                }
                catch { }
            }
        }

        /// <summary>
        /// Handles the RetryEvent event of the driverService control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="SyteVia.API.Common.Communication.RetryEventArgs"/> instance containing the event data.</param>
        private void driverService_Retry(object sender, SyteVia.API.Common.Communication.RetryEventArgs e)
        {
            // All service retry events go to the same shared retry manager.
            if (GetRetryManager() == null)
                return;

            GetRetryManager().AutoRetryAndShowMessage(e);
        }

        /// <summary>
        /// Handles the RetryEvent event of the manufacturerService control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="SyteVia.API.Common.Communication.RetryEventArgs"/> instance containing the event data.</param>
        private void manufacturerService_Retry(object sender, SyteVia.API.Common.Communication.RetryEventArgs e)
        {
            if (GetRetryManager() == null)
                return;

            GetRetryManager().AutoRetryAndShowMessage(e);
        }

        /// <summary>
        /// Handles the RetryEvent event of the pingService control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="SyteVia.API.Common.Communication.RetryEventArgs"/> instance containing the event data.</param>
        private void pingService_Retry(object sender, SyteVia.API.Common.Communication.RetryEventArgs e)
        {
            if (GetRetryManager() == null)
                return;

            GetRetryManager().AutoRetryAndShowMessage(e);
        }

        /// <summary>
        /// Handles the RetryEvent event of the calnelioService control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="SyteVia.Common.Communication.RetryEventArgs"/> instance containing the event data.</param>
        private void calnelioService_Retry(object sender, SyteVia.Common.Communication.RetryEventArgs e)
        {
            if (GetRetryManager() == null)
                return;

            GetRetryManager().AutoRetryAndShowMessage(e);
        }

        /// <summary>
        /// Handles the RetryEvent event of the updateManager control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="SyteVia.Common.Communication.RetryEventArgs"/> instance containing the event data.</param>
        private void updateManager_Retry(object sender, SyteVia.Common.Communication.RetryEventArgs e)
        {
            if (GetRetryManager() == null)
                return;

            GetRetryManager().AutoRetryAndShowMessage(e);
        }

        /// <summary>
        /// Handles the ValidateRegistrationKeyComplete event of the calnelioService control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="SelroRex.Services.Events.ValidateRegistrationKeyCompleteEventArgs"/> instance containing the event data.</param>
        private void calnelioService_ValidateRegistrationKeyComplete(object sender, ValidateRegistrationKeyCompleteEventArgs e)
        {
            bool isRegistrationKeySet = false;

            // Retry state is cleared on every completion, whether it succeeded or failed.
            ResetRetryManager();

            if (e.Exception == null)
            {
                _registrationFault = KeyException.FaultCodes.None;
                _registrationError = null;
                _isRegistrationValid = e.IsValid;
            }
            else
            {
                // A failure that is not a KeyException leaves the fault as None.
                // GetRegistrationErrorMessage then returns an empty string, and
                // ShowRegistrationError shows nothing.
                _isRegistrationValid = false;

                if (e.Exception is KeyException)
                {
                    var keyException = (KeyException)e.Exception;
                    _registrationError = keyException;
                    _registrationFault = keyException.FaultCode;
                }
                else
                {
                    _registrationError = null;
                    _registrationFault = KeyException.FaultCodes.None;
                }
            }

            //If successful, save it
            if (!HasUserToken() && _isRegistrationValid && SafeValue.Guid(e.RegistrationKey) != SafeValue.DefaultGuid)
            {
                GetComputer().UserToken = e.RegistrationKey;
                isRegistrationKeySet = true;
            }

            //Raise registration key validated event.
            try
            {
                // ValidatingRegistrationKey fires on every completion.
                if (ValidatingRegistrationKey != null)
                {
                    ValidatingRegistrationKey(this, e);
                }
            }
            finally
            {
                // ValidatedRegistrationKey fires only when a key was newly stored. Because it sits
                // in the finally block, it still fires if a ValidatingRegistrationKey handler
                // throws.
                if (isRegistrationKeySet && ValidatedRegistrationKey != null)
                {
                    ValidatedRegistrationKey(this, e);
                }
            }
        }

        /// <summary>
        /// Handles the UpdateFound event of the updateManager control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void updateManager_UpdateFound(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Handles the Exited event of the updateProcess control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void updateProcess_Exited(object sender, System.EventArgs e)
        {
            // Without a SynchronizingObject, Exited runs on a thread-pool thread. An exception
            // thrown here therefore reaches OnUnhandledException, not OnThreadException.
            var process = (System.Diagnostics.Process)sender;

            // Exit codes 2 and 3 end the client, and code 4 also shows the update error balloon
            // first. Code 1 and any other code leave the client running.
            switch (process.ExitCode)
            {
                case 1:
                    return;
                case 2:
                case 3:
                    throw new ApplicationUpdateRequiredException();
                case 4:
                    ShowUpdateErrorMessage();
                    throw new ApplicationUpdateRequiredException();
                default:
                    return;
            }
        }

        #endregion

        /// <summary>
        /// Releases the services used by this instance.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release managed resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Each service is disposed in its own try, so one failure does not skip the
                // others.
                if (_driverService != null)
                {
                    try
                    {
                        _driverService.Dispose();
                    }
                    catch { }
                }

                if (_manufacturerService != null)
                {
                    try
                    {
                        _manufacturerService.Dispose();
                    }
                    catch { }
                }

                if (_pingService != null)
                {
                    try
                    {
                        _pingService.Dispose();
                    }
                    catch { }
                }

                if (_forFreeService != null)
                {
                    try
                    {
                        _forFreeService.Dispose();
                    }
                    catch { }
                }

                if (_clientUpdater != null)
                {
                    try
                    {
                        _clientUpdater.Dispose();
                    }
                    catch { }
                }
            }

            // The fields are cleared whether or not disposing is true. The retry managers are
            // dropped without being disposed.
            _proxy = null;
            _computerInfo = null;
            _config = null;
            _driverService = null;
            _manufacturerService = null;
            _pingService = null;
            _retryManager = null;
            _forFreeService = null;
            _clientUpdater = null;
            _machine = null;

            base.Dispose(disposing);
        }

        #endregion
    }
}
