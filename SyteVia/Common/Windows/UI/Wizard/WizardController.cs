namespace SyteVia.Common.Windows.UI.Wizard
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;

    /// <summary>
    /// Runs a wizard: a dialog showing one of its registered panels at a time. Panels are navigated to by name; the
    /// panels left behind are kept in a history to go back through. Run it with Application.Run after
    /// <see cref="Initialize"/>; closing the dialog ends it.
    /// </summary>
    public class WizardController : ApplicationContext
    {
        #region Private Members

        private readonly List<IWizardPanel> _panels = new List<IWizardPanel>();
        private readonly Stack<IWizardPanel> _history = new Stack<IWizardPanel>();
        private WizardDialog _dialog;

        #endregion

        #region Events

        public event EventHandler<WizardPanelCancelEventArgs> NavigatingFromPanel;

        public event EventHandler<WizardPanelEventArgs> NavigatedFromPanel;

        public event EventHandler<WizardPanelCancelEventArgs> NavigatingToPanel;

        public event EventHandler<WizardPanelEventArgs> NavigatedToPanel;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the wizard's dialog.
        /// </summary>
        public WizardDialog WizardDialog
        {
            get { return _dialog; }
        }

        /// <summary>
        /// Gets the wizard's dialog as a form.
        /// </summary>
        public Form WizardForm
        {
            get { return _dialog; }
        }

        /// <summary>
        /// Gets the panel shown, or null before the wizard has started.
        /// </summary>
        public IWizardPanel ActivePanel { get; private set; }

        /// <summary>
        /// Gets the registered panels.
        /// </summary>
        public ICollection Panels
        {
            get { return _panels; }
        }

        /// <summary>
        /// Gets whether <see cref="Initialize"/> has completed.
        /// </summary>
        public bool IsWizardInitialized { get; private set; }

        /// <summary>
        /// Gets whether the dialog has been shown.
        /// </summary>
        public bool IsWizardDialogShown { get; private set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Initializes the wizard (see <see cref="OnInitializing"/>).
        /// </summary>
        /// <returns><c>true</c> when the wizard is ready to run.</returns>
        public bool Initialize()
        {
            IsWizardInitialized = OnInitializing();
            return IsWizardInitialized;
        }

        /// <summary>
        /// Sets the dialog the wizard shows its panels in.
        /// </summary>
        /// <param name="dialog">The dialog.</param>
        public void SetDialog(WizardDialog dialog)
        {
            _dialog = dialog;
            MainForm = dialog;
            dialog.Shown += (sender, e) =>
            {
                IsWizardDialogShown = true;
                //what the shown work throws goes to Application.ThreadException, as from the message loop on Windows
                try { OnWizardDialogShown(); } catch (Exception ex) { Application.OnThreadException(ex); }
            };
            dialog.FormClosing += (sender, e) =>
            {
                var args = new CancelEventArgs(e.Cancel);
                OnWizardClosing(args);
                e.Cancel = args.Cancel;
            };
        }

        /// <summary>
        /// Registers a panel; panels are controls (see <see cref="IWizardPanel"/>).
        /// </summary>
        /// <param name="panel">The panel.</param>
        public void AddPanel(IWizardPanel panel)
        {
            _panels.Add(panel);
        }

        /// <summary>
        /// Starts the wizard on the first panel that begins a sequence (it has a next panel and no previous one), or
        /// else on the first panel registered.
        /// </summary>
        public void StartWizard()
        {
            var start = _panels.Find(p => p.PreviousName == null && p.NextName != null) ?? _panels[0];
            StartWizard(start.NavigateName, null);
        }

        /// <summary>
        /// Starts the wizard on the named panel; the message loop (Application.Run) shows the dialog.
        /// </summary>
        /// <param name="panelName">The name of the first panel.</param>
        /// <param name="arguments">The arguments for the first panel.</param>
        public void StartWizard(string panelName, object arguments)
        {
            var e = new CancelEventArgs();
            OnWizardStarting(e);
            if (e.Cancel) return;

            NavigateTo(panelName, arguments);
            OnWizardStarted();
        }

        /// <summary>
        /// Navigates to the named panel.
        /// </summary>
        /// <param name="panelName">The panel's name.</param>
        public void NavigateTo(string panelName)
        {
            NavigateTo(panelName, null);
        }

        /// <summary>
        /// Navigates to the named panel, which gets the arguments; the active panel may refuse to be left.
        /// </summary>
        /// <param name="panelName">The panel's name.</param>
        /// <param name="arguments">The arguments for the panel.</param>
        /// <exception cref="ArgumentException">No panel has that name.</exception>
        public void NavigateTo(string panelName, object arguments)
        {
            var panel = _panels.Find(p => p.NavigateName == panelName);
            if (panel == null)
            {
                throw new ArgumentException("No wizard panel is named '" + panelName + "'.", "panelName");
            }

            Navigate(panel, arguments, NavigateFromReasons.Navigate);
        }

        /// <summary>
        /// Goes back to the panel shown before the active one; does nothing when there is none.
        /// </summary>
        public void NavigateHistoryBack()
        {
            if (_history.Count == 0) return;

            if (Navigate(_history.Peek(), null, NavigateFromReasons.Back))
            {
                _history.Pop();
            }
        }

        /// <summary>
        /// Closes the wizard, if the active panel may be left.
        /// </summary>
        public void NavigateFinish()
        {
            if (ActivePanel != null && !QueryLeave(ActivePanel, NavigateFromReasons.Finish)) return;

            _dialog.Close();
        }

        /// <summary>
        /// Gets whether the named panel is the active one.
        /// </summary>
        /// <param name="panelName">The panel's name.</param>
        public bool IsNavigatedTo(string panelName)
        {
            return ActivePanel != null && ActivePanel.NavigateName == panelName;
        }

        /// <summary>
        /// Ends the wizard's message loop.
        /// </summary>
        public void Shutdown()
        {
            ExitThread();
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Called by <see cref="Initialize"/>: a derived controller creates its dialog and panels and starts the wizard.
        /// </summary>
        /// <returns><c>true</c> when the wizard is ready to run.</returns>
        protected virtual bool OnInitializing()
        {
            return true;
        }

        /// <summary>
        /// Called before the wizard starts; setting Cancel keeps it from starting.
        /// </summary>
        protected virtual void OnWizardStarting(CancelEventArgs e)
        {
        }

        /// <summary>
        /// Called when the dialog has been shown for the first time.
        /// </summary>
        protected virtual void OnWizardDialogShown()
        {
        }

        /// <summary>
        /// Called when the wizard has started, before the message loop shows its dialog.
        /// </summary>
        protected virtual void OnWizardStarted()
        {
        }

        /// <summary>
        /// Called when the dialog is closing; setting Cancel keeps it open.
        /// </summary>
        protected virtual void OnWizardClosing(CancelEventArgs e)
        {
        }

        /// <summary>
        /// Called when a panel has been shown; raises <see cref="NavigatedToPanel"/>.
        /// </summary>
        /// <param name="panel">The panel.</param>
        protected virtual void OnNavigatedToPanel(IWizardPanel panel)
        {
            NavigatedToPanel?.Invoke(this, new WizardPanelEventArgs(panel));
        }

        /// <summary>
        /// Disposes the panels and the dialog.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (var panel in _panels)
                {
                    (panel as IDisposable)?.Dispose();
                }

                _dialog?.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Leaves the active panel and shows the given one.
        /// </summary>
        /// <returns><c>false</c> when the active panel or an event handler refused.</returns>
        private bool Navigate(IWizardPanel panel, object arguments, NavigateFromReasons reason)
        {
            var from = ActivePanel;
            if (from != null && !QueryLeave(from, reason)) return false;

            var to = new WizardPanelCancelEventArgs(panel);
            NavigatingToPanel?.Invoke(this, to);
            if (to.Cancel) return false;

            var container = _dialog.UserInterfaceContainerControl;
            if (from != null)
            {
                container.Controls.Remove((Control)from);
                from.PanelHidden();
                if (reason != NavigateFromReasons.Back && from != panel)
                {
                    _history.Push(from);
                }

                NavigatedFromPanel?.Invoke(this, new WizardPanelEventArgs(from));
            }

            var control = (Control)panel;
            control.Dock = DockStyle.Fill;
            panel.Arguments = arguments;
            ActivePanel = panel;
            container.Controls.Add(control);
            control.BringToFront();
            _dialog.EnableProgress(true);
            panel.PanelShown();
            OnNavigatedToPanel(panel);
            return true;
        }

        /// <summary>
        /// Asks the panel, then the <see cref="NavigatingFromPanel"/> handlers, whether the panel may be left.
        /// </summary>
        private bool QueryLeave(IWizardPanel panel, NavigateFromReasons reason)
        {
            if (!panel.QueryNavigateFrom(reason)) return false;

            var e = new WizardPanelCancelEventArgs(panel);
            NavigatingFromPanel?.Invoke(this, e);
            return !e.Cancel;
        }

        #endregion
    }
}
