/*
 * Drives account activation in a wizard step: the user either enters an email and password or
 * signs in through a Facebook OAuth popup, and either path asks the service for a registration
 * key, which is then sent back for validation together with this machine's token. Initialize must
 * run first, because the accessors for the API key, machine token, retry manager and service all
 * go through the controller it stores, and it also subscribes the handlers that carry each result
 * onward. Authentication or Facebook completion stores the returned key and starts validation; the
 * controller's validation events then set the status image and, on success, notify
 * activation-completed subscribers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;
using SelroRex.Communication;
using SelroRex.Client.Dialogs;
using SelroRex.Services;
using SelroRex.Services.Events;
using Facebook;
using SyteVia.Common;
using System.Text.RegularExpressions;
using SelroRex.Client.Properties;
using SyteVia.Common.Windows.UI.Controls;

namespace SelroRex.Client.Controls
{
    public partial class ActivationControl : UserControl
    {
        #region Delegate/Events

        /// <summary>
        /// Backing delegate for the activation-completed notification; subscribers join and leave
        /// through the add and remove methods below rather than through event syntax, and it stays
        /// null until the first handler is added.
        /// </summary>
        private EventHandler _activationCompleted;

        public void AddActivationCompleted(EventHandler value)
        {
            _activationCompleted += value;
        }

        public void RemoveActivationCompleted(EventHandler value)
        {
            _activationCompleted -= value;
        }

        #endregion

        #region Private Members

        ClientWizardController _controller;
        /// <summary>
        /// Matches 8, 4, 4, 4 and 12 hex digits joined by hyphens, e.g.
        /// "0123abcd-0123-4567-89ab-0123456789ab", optionally preceded by '|' or '(' and followed
        /// by ')' or '|'; the two wrappers are matched independently, so a '(' may end with '|'. It
        /// is reached only through GetKeyPattern.
        /// </summary>
        private Regex _registrationKeyRegEx = new Regex(@"^[|\(]?[0-9a-fA-F]{8}[-]([0-9a-fA-F]{4}[-]){3}[0-9a-fA-F]{12}[\)|]?$");
        /// <summary>
        /// Holds the key returned by the last successful authentication or Facebook connect; it is
        /// null until then, and it is the value sent for validation and attached to exception data.
        /// </summary>
        private string _registrationKey;

        #endregion

        #region Constructors

        public ActivationControl()
        {
            // The controller is not set yet at this point, so nothing run during construction may
            // call GetContext or the accessors built on it.
            InitializeComponent();
            InitializeControls();
        }

        #endregion

        #region Protected Properties

        protected Regex GetKeyPattern() { return _registrationKeyRegEx; }

        /// <summary>
        /// Each of these accessors dereferences the controller, so calling any of them before
        /// Initialize throws a NullReferenceException.
        /// </summary>
        protected string GetClientId() { return GetContext().ApiKey; }

        protected string GetMachineToken() { return GetContext().GetComputer().MachineToken; }

        protected ClientRetryManager GetRetryManager() { return GetContext().GetRetryManager(); }

        protected SelroRexService GetService() { return GetContext().GetForFreeService(); }

        #endregion

        #region Public Properties

        internal ClientWizardController GetContext()
        {
            return _controller;
        }

        private void SetContext(ClientWizardController value)
        {
            _controller = value;
        }

        /// <summary>
        /// Subscribes two handlers on the controller and two on its service; Dispose detaches the
        /// same four, so a handler added here must also be removed there or the longer-lived
        /// objects keep this control reachable. A second call would subscribe the service handlers
        /// again, and each result would then be handled twice.
        /// </summary>
        internal void Initialize(ClientWizardController controller)
        {
            SetContext(controller);
            GetContext().AddValidatedRegistrationKey(new ValidateRegistrationKeyCompleteEventHandler(_controller_ValidatedRegistrationKey));
            GetContext().AddValidatingRegistrationKey(new ValidateRegistrationKeyCompleteEventHandler(_controller_ValidatingRegistrationKey));
            GetContext().GetForFreeService().AuthenticateUserComplete += new AuthenticateUserCompleteEventHandler(Settings_AuthenticateUserComplete);
            GetContext().GetForFreeService().FacebookConnectComplete += new FacebookConnectCompleteEventHandler(Settings_FacebookConnectComplete);
            // The neutral key image marks that no result has arrived yet; the completion and
            // validation handlers later switch it to the good or bad image.
            imgValid.Image = Resources.keyMedium;
        }

        #endregion

        #region Access Methods

        public string GetEmail()
		{
			// Trimmed, so whitespace-only input reads as empty and fails the check in
			// button1_Click.
			return emailTextBox.Text.Trim();
		}

        public void SetEmail(string value)
        {
            emailTextBox.Text = value;
        }

        public string GetPassword()
        {
            // Trimmed as well, so leading or trailing spaces in the typed password are never sent.
            return passwordTextBox.Text.Trim();
        }

        public void SetPassword(string value)
        {
            passwordTextBox.Text = value;
        }

		public string GetRegistrationKey()
		{
			return _registrationKey;
		}

        public void SetRegistrationKey(string value)
        {
            _registrationKey = value;
        }

        #endregion

        #region Event Handlers

        private void InitializeControls()
        {
        }

        protected void OnActivationCompleted()
        {
            // The null check skips the call when no subscriber has been added.
            if (_activationCompleted != null)
                _activationCompleted(this, EventArgs.Empty);
        }

        void button1_Click(object sender, EventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(GetEmail()) || string.IsNullOrEmpty(GetPassword()))
                {
                    var message = "Please enter an email address and password to register.";
                    MessageBox.Show(this, message, GetContext().GetProductName(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // This only starts authentication; the outcome is handled in
                // Settings_AuthenticateUserComplete.
                GetService().AuthenticateUser(GetClientId(), GetEmail(), GetPassword());
            }
            catch (Exception ex)
            {
                // The key is still null here unless an earlier authentication or connect stored
                // one.
                ex.Data.Add("RegistrationKey", GetRegistrationKey());
                ExceptionUtility.HandleException(ex, "Client");
            }
        }

		// Prevents the user from typing a space
		void passwordTextBox_KeyPress(object sender, KeyPressEventArgs e)
		{
            // Setting the character to '\0' discards the keystroke.
            if (e.KeyChar == ' ')
                e.KeyChar = '\0';
		}

        void facebookButton_Click(object sender, EventArgs e)
        {
            // Records which profile field was being read, so the catch block can tag the exception
            // with it.
            var key = string.Empty;

            try
            {
                var scope = new List<string>();

                scope.Add("email");
                scope.Add("offline_access");

                var parameters = new Dictionary<string, object>();

                // Asks for the access token directly in the redirect, in a popup display,
                // returning to the URL taken from config.
                parameters.Add("response_type", "token");
                parameters.Add("display", "popup");
                parameters.Add("redirect_uri", GetContext().GetConfig().DistributorURL);

                // The scope list always holds two entries here, so it is joined into
                // "email,offline_access".
                if (scope.Count > 0)
                {
                    var scopebuilder = new StringBuilder();
                    scopebuilder.Append(string.Join(",", scope.ToArray()));

                    parameters["scope"] = scopebuilder.ToString();
                }
                
                // Initialize the Facebook OAuth client
                var oauthClient = new FacebookOAuthClient();

                oauthClient.AppId = "YOUR_FACEBOOK_APP_ID";

                // Get the login url
                var loginUri = oauthClient.GetLoginUrl(parameters);

                // The using block disposes the dialog after ShowDialog returns, whatever the
                // outcome.
                using (var loginDialog = new FacebookLoginDialog(GetContext()))
                {
                    loginDialog.Width = 640;
                    loginDialog.Height = 480;

                    // Set the login url on the web browser
                    loginDialog.SetUri(loginUri);
                    loginDialog.StartPosition = FormStartPosition.CenterParent;

                    // Wait for success or failure
                    if (DialogResult.Yes == loginDialog.ShowDialog(this))
                    {
                        // Check for success
                        if (loginDialog.FacebookOAuthResult != null)
                        {
                            // Only a dialog result of Yes with a successful OAuth result
                            // continues; any other outcome, or a null profile, ends the handler
                            // with no message.
                            if (loginDialog.FacebookOAuthResult.IsSuccess)
                            {
                                // Pull back the access token
                                var facebookAccessToken = loginDialog.FacebookOAuthResult.AccessToken;

                                // Create the client
                                var fb = new FacebookClient(facebookAccessToken);

                                // Call the Facebook API through the client to get the profile as a dictionary
                                var facebookUserProfile = (IDictionary<string, object>)fb.Get("/me");

                                if (facebookUserProfile != null)
                                {
                                    string id = string.Empty;
                                    string firstName = string.Empty;
                                    string lastName = string.Empty;
                                    string gender = string.Empty;

                                    key = "id";
                                    // The id and email reads are not guarded, so a profile missing
                                    // either entry throws KeyNotFoundException into the outer
                                    // catch, tagged "id" or "email" through key.
                                    id = SafeValue.String(facebookUserProfile[key]);
                                    key = "email";
                                    SetEmail(SafeValue.String(facebookUserProfile[key]));

                                    key = "first_name";
                                    // Name and gender are optional: a missing entry is swallowed
                                    // and leaves that value empty.
                                    try
                                    {
                                        firstName = SafeValue.String(facebookUserProfile[key]);
                                    }
                                    catch { }
                                    key = "last_name";
                                    try
                                    {
                                        lastName = SafeValue.String(facebookUserProfile[key]);
                                    }
                                    catch { }
                                    key = "gender";
                                    try
                                    {
                                        gender = SafeValue.String(facebookUserProfile[key]);
                                    }
                                    catch { }

                                    // The email is read back through GetEmail, i.e. the text box
                                    // just filled from the profile, trimmed.
                                    if (!string.IsNullOrEmpty(id) && !string.IsNullOrEmpty(GetEmail()))
                                    {
                                        // Login to web service with data supplied from Facebook
                                        GetContext().GetForFreeService().FacebookConnect(GetContext().ApiKey, "", GetContext().GetComputer().MachineToken, GetEmail(), id, facebookAccessToken, null, firstName, lastName, gender);
                                    }
                                    else
                                    {
                                        var message = string.Format("There was a problem activating your account with Facebook. Please try one of the other activation methods.");

                                        MessageBox.Show(this, message, GetContext().GetConfig().ProductName);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // key keeps its last value, so an exception raised after the profile reads, such
                // as from FacebookConnect, is tagged "gender".
                if (!string.IsNullOrEmpty(key))
                    ExceptionUtility.SetExceptionData(ex, "ItemKey", key);

                ExceptionUtility.HandleException(ex, "Client");
            }
        }

        void Settings_AuthenticateUserComplete(object sender, AuthenticateUserCompleteEventArgs e)
        {
            // Three outcomes: an exception, valid credentials, or rejected credentials; both
            // failure branches show the bad image.
            if (e.Exception != null)
            {
                imgValid.Image = Resources.badMedium;

                // A KeyException gets the controller's registration-error message as a warning;
                // any other exception goes to the shared handler instead.
                if (e.Exception is SyteVia.DriverDetective.ExceptionLogging.CustomExceptions.KeyException)
                {
                    var message = GetContext().GetRegistrationErrorMessage();

                    MessageBox.Show(message, "Authentication Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else ExceptionUtility.HandleException(e.Exception, "Client");
            }
            else if (e.IsValid)
            {
                // The key is stored first because GetRegistrationKey supplies the argument to the
                // validation call.
                SetRegistrationKey(e.RegistrationKey);

                GetService().ValidateRegistrationKey(GetClientId(), GetRegistrationKey(), GetMachineToken());
            }
            else
            {
                // Not authenticated
                imgValid.Image = Resources.badMedium;

                var message = "There is a problem authenticating your account email/password.";
                
                MessageBox.Show(message, "Authentication Error", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

        }

        void Settings_FacebookConnectComplete(object sender, FacebookConnectCompleteEventArgs e)
        {
            if (e.Exception != null)
            {
                imgValid.Image = Resources.badMedium;

                if (e.Exception is SyteVia.DriverDetective.ExceptionLogging.CustomExceptions.KeyException)
                {
                    var message = GetContext().GetRegistrationErrorMessage();

                    MessageBox.Show(message, "Facebook Connection Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else ExceptionUtility.HandleException(e.Exception, "Client");
            }
            // Check for registration key
            else if (!string.IsNullOrEmpty(e.RegistrationKey))
            {
                // Follows the same path as password authentication: any non-empty key is stored
                // and sent for validation with the machine token.
                SetRegistrationKey(e.RegistrationKey);

                GetService().ValidateRegistrationKey(GetClientId(), GetRegistrationKey(), GetMachineToken());
            }
            else
            {
                // No exception but an empty key means the connect produced no key to validate.
                imgValid.Image = Resources.badMedium;

                var message = "There is a problem connecting your Facebook account.";

                MessageBox.Show(message, "Facebook Connection Error", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        // Registration key validated, proceed
		void _controller_ValidatedRegistrationKey(object sender, ValidateRegistrationKeyCompleteEventArgs e)
		{
            // Only this handler shows the good image and notifies activation-completed
            // subscribers.
            imgValid.Image = Resources.goodMedium;
            
            OnActivationCompleted();
		}

		void _controller_ValidatingRegistrationKey(object sender, ValidateRegistrationKeyCompleteEventArgs e)
		{
            // Returns after an exception so the invalid-key message below is not shown as well.
            if (e.Exception != null)
            {
                imgValid.Image = Resources.badMedium;

                if (e.Exception is SyteVia.DriverDetective.ExceptionLogging.CustomExceptions.KeyException)
                {
                    var connectionErrorMessage = GetContext().GetRegistrationErrorMessage();

                    MessageBox.Show(connectionErrorMessage, "Registration Key Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else ExceptionUtility.HandleException(e.Exception, "Client");

                return;
            }

            // Check for failed validation
            if (e.IsValid)
                return;

            // Reached only when there was no exception and IsValid is false.
            imgValid.Image = Resources.badMedium;

            var message = "There is a problem with your registration key.";

            MessageBox.Show(message, "Registration Key Error", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		void createAccount_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// A failure to open the browser is passed to the shared handler instead of escaping
			// the click handler.
			try
			{
				// Open the page to create an account
				WindowsUtility.OpenDefaultBrowser("https://secure.vendor.example/secure/userLogin.aspx?action=create");
			}
			catch (Exception ex)
			{
                // Key and value are the same string; the entry only tags where the failure came
                // from.
                ex.Data.Add("CreateAccountButtonOnActivation", "CreateAccountButtonOnActivation");
				ExceptionUtility.HandleException(ex, "Client");
			}
		}

        #endregion

    }
}
