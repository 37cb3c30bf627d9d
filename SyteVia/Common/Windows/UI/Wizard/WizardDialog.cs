namespace SyteVia.Common.Windows.UI.Wizard
{
    using System.Windows.Forms;

    /// <summary>
    /// The window of a wizard: the <see cref="WizardController"/> shows the active panel in
    /// <see cref="UserInterfaceContainerControl"/>.
    /// </summary>
    public class WizardDialog : Form
    {
        #region Private Members

        /// <summary>
        /// Null means no separate container. Assigning null makes the dialog itself the panel host
        /// again.
        /// </summary>
        private Control _userInterfaceContainerControl;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="WizardDialog"/> class.
        /// </summary>
        /// <param name="controller">The controller driving the dialog.</param>
        public WizardDialog(WizardController controller)
        {
            Controller = controller;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the controller driving the dialog.
        /// </summary>
        public WizardController Controller { get; private set; }

        /// <summary>
        /// Gets or sets the control the panels are shown in; the dialog itself when not set.
        /// </summary>
        public Control UserInterfaceContainerControl
        {
            get { return _userInterfaceContainerControl ?? this; }
            set { _userInterfaceContainerControl = value; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Shows whether the wizard may progress: while a panel works in the background (<c>false</c>) the dialog shows
        /// the working cursor. May be called from any thread; navigating to a panel enables it again.
        /// </summary>
        /// <param name="enabled"><c>true</c> when the work is done.</param>
        public virtual void EnableProgress(bool enabled)
        {
            // The cursor belongs to the window's thread. A call from a worker thread is sent
            // there, and Invoke waits until it has run.
            if (InvokeRequired)
            {
                // The delegate wraps this same method, so the second pass finds InvokeRequired
                // false and sets the cursor.
                Invoke(new StateChangedHandler(EnableProgress), enabled);
                return;
            }

            // AppStarting shows the pointer with a busy mark, so the window still looks usable
            // while the panel works.
            Cursor = enabled ? Cursors.Default : Cursors.AppStarting;
        }

        #endregion
    }
}
