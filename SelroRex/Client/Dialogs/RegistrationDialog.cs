/*
 * Hosts the activation control in a session dialog, which closes with OK when activation completes
 * or with Cancel from the close button, also set as the form's cancel button.
 */
using System;
using System.Windows.Forms;

namespace SelroRex.Client.Dialogs
{
    /// <summary>
    /// The free registration dialog: hosts the activation control and closes when the activation completes.
    /// </summary>
    internal partial class RegistrationDialog : SessionDialog
    {
        #region Constructors

        public RegistrationDialog(ClientWizardController controller) : base(controller)
        {
            InitializeComponent();
            activationControl.Initialize(controller);
            activationControl.AddActivationCompleted(new EventHandler(activationControl_ActivationCompleted));
        }

        #endregion

        #region Overrides

        public override bool HasTransparentBackground
        {
            get { return true; }
        }

        #endregion

        #region Event Handlers

        void activationControl_ActivationCompleted(object sender, EventArgs e)
        {
            // Setting DialogResult on a modally shown form closes it, so completing activation
            // ends the dialog.
            DialogResult = DialogResult.OK;
        }

        void closeButton_Click(object sender, EventArgs e)
        {
            // Cancel tells the caller that the registration was not completed.
            DialogResult = DialogResult.Cancel;
        }

        #endregion
    }
}
