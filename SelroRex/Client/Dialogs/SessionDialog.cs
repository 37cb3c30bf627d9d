/*
 * A dialog without window chrome that carries a wizard controller. The constructor that takes a
 * controller stores it, and GetSession hands it back, or null if the parameterless constructor was
 * used.
 */
namespace SelroRex.Client.Dialogs
{
    using SelroRex.Client;
    using SyteVia.Common.Windows.UI.Dialogs;

    internal class SessionDialog : ChromeLessForm
    {
        private ClientWizardController _session;

        public SessionDialog()
        {
        }

        public SessionDialog(ClientWizardController controller) : this()
        {
            this.SetSession(controller);
        }

        public ClientWizardController GetSession() => 
            this._session;
        
        private void SetSession(ClientWizardController value)
        {
            this._session = value;
        }
    }
}
