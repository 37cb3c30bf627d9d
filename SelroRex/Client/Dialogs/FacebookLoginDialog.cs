using System;
using System.Windows.Forms;
using Facebook;

namespace SelroRex.Client.Dialogs
{
    /// <summary>
    /// Shows the Facebook login page and takes the sign-in result from the redirect it ends on.
    /// </summary>
    internal partial class FacebookLoginDialog : SessionDialog
    {
        #region Private Members

        /// <summary>
        /// Null until SetUri is called.
        /// </summary>
        private Uri _uri;

        #endregion

        #region Constructors

        public FacebookLoginDialog(ClientWizardController controller) : base(controller)
        {
            InitializeComponent();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the sign-in result, null until the login page redirects.
        /// </summary>
        public FacebookOAuthResult FacebookOAuthResult { get; private set; }

        /// <summary>
        /// Sets the login address the browser opens when the dialog is shown.
        /// </summary>
        public void SetUri(Uri value)
        {
            _uri = value;
        }

        #endregion

        #region Event Handlers

        void FacebookLoginDialog_Load(object sender, EventArgs e)
        {
            // Without SetUri before showing, the browser stays blank and the dialog never closes
            // by itself.
            if (_uri != null)
                webBrowser.Navigate(_uri);
        }

        void webBrowser_Navigated(object sender, WebBrowserNavigatedEventArgs e)
        {
            // Every navigation is checked, including the login pages along the way; only an
            // address the SDK accepts as a sign-in result ends the dialog.
            CheckRedirect(e.Url);
        }

        /// <summary>
        /// Closes the dialog with the sign-in result when the browser reached the login redirect:
        /// Yes when it carries an access token, No when it carries an error.
        /// </summary>
        internal void CheckRedirect(Uri url)
        {
            FacebookOAuthResult result;
            // Any other page is ignored so the user can go on with the login.
            if (!FacebookOAuthResult.TryParse(url, out result))
                return;

            // Stored before DialogResult is set, so the caller can read it once ShowDialog
            // returns.
            FacebookOAuthResult = result;
            DialogResult = result.IsSuccess ? DialogResult.Yes : DialogResult.No;
        }

        #endregion
    }
}
