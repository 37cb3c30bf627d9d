namespace SyteVia.Common.Windows.UI.Wizard
{
    using System;
    using System.ComponentModel;

    /// <summary>
    /// The panel a navigation event is about.
    /// </summary>
    public class WizardPanelEventArgs : EventArgs
    {
        /// <summary>
        /// The panel is fixed when the event is raised. Handlers can read it but cannot swap it.
        /// </summary>
        public WizardPanelEventArgs(IWizardPanel wizardPanel)
        {
            WizardPanel = wizardPanel;
        }

        public IWizardPanel WizardPanel { get; private set; }
    }

    /// <summary>
    /// The panel a navigation is about to leave or show; setting Cancel stops the navigation.
    /// </summary>
    public class WizardPanelCancelEventArgs : CancelEventArgs
    {
        /// <summary>
        /// This derives from CancelEventArgs rather than WizardPanelEventArgs, so the panel
        /// property is declared again here.
        /// </summary>
        public WizardPanelCancelEventArgs(IWizardPanel wizardPanel)
        {
            WizardPanel = wizardPanel;
        }

        public IWizardPanel WizardPanel { get; private set; }
    }
}
