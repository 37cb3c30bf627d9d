using System.Windows.Forms;
using SyteVia.Common.Windows.UI.Wizard;

namespace SelroRex.Client.Controls.Wizard
{
    /// <summary>
    /// Base of the client's wizard panels: a user control registered with the <see cref="ClientWizardController"/> by its name.
    /// </summary>
    internal class WizardPanelBase : UserControl, IWizardPanel
    {
        #region Fields

        /// <summary>
        /// These are set only by the full constructor; the designer constructor leaves them all
        /// null.
        /// </summary>
        private ClientWizardController _host;
        private string _navigateName;
        private string _previousName;
        private string _nextName;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="WizardPanelBase"/> class (designer).
        /// </summary>
        public WizardPanelBase()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WizardPanelBase"/> class.
        /// </summary>
        /// <param name="host">The controller.</param>
        /// <param name="name">The name the panel is navigated to by.</param>
        /// <param name="previousName">The panel before this one, or null.</param>
        /// <param name="nextName">The panel after this one, or null.</param>
        /// <param name="numbered">Whether the panel is a numbered step (not shown by this client).</param>
        public WizardPanelBase(ClientWizardController host, string name, string previousName, string nextName, bool numbered)
        {
            _host = host;
            _navigateName = name;
            _previousName = previousName;
            _nextName = nextName;
            // The control's Name is the navigation name, so both identify the panel the same way.
            Name = name;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the controller.
        /// </summary>
        public ClientWizardController Host()
        {
            return _host;
        }

        /// <summary>
        /// Gets the wizard dialog the panel is shown in.
        /// </summary>
        public WizardDialog Dialog()
        {
            // Null when the panel has no host, as after the designer constructor.
            return _host == null ? null : _host.WizardDialog;
        }

        /// <summary>
        /// Called after the panel has been shown.
        /// </summary>
        public virtual void PanelShown()
        {
        }

        /// <summary>
        /// Called after the panel has been hidden.
        /// </summary>
        public virtual void PanelHidden()
        {
        }

        /// <summary>
        /// Asks the panel whether it may be left; by default it may.
        /// </summary>
        public virtual bool QueryNavigateFrom(NavigateFromReasons reason)
        {
            // Overrides return false to keep the wizard on this panel for the given reason.
            return true;
        }

        #endregion

        #region Properties

        /// <summary>Gets the name the panel is navigated to by.</summary>
        public string NavigateName
        {
            get { return _navigateName; }
        }

        /// <summary>Gets the panel before this one, or null.</summary>
        public string PreviousName
        {
            get { return _previousName; }
        }

        /// <summary>Gets the panel after this one, or null.</summary>
        public string NextName
        {
            get { return _nextName; }
        }

        /// <summary>Gets or sets the arguments the panel was navigated to with.</summary>
        public object Arguments { get; set; }

        /// <summary>Gets whether the wizard may go back from this panel.</summary>
        public virtual bool CanMoveBack
        {
            // A null or empty previous name both mean there is no way back.
            get { return !string.IsNullOrEmpty(_previousName); }
        }

        /// <summary>Gets whether the wizard may go on from this panel.</summary>
        public virtual bool CanMoveNext
        {
            // A null or empty next name both mean there is no way on.
            get { return !string.IsNullOrEmpty(_nextName); }
        }

        #endregion
    }
}
