namespace SyteVia.Common.Windows.UI.Wizard
{
    /// <summary>
    /// A panel of a wizard. Implementations are controls: the <see cref="WizardController"/> places the active panel,
    /// docked, into the dialog's <see cref="WizardDialog.UserInterfaceContainerControl"/>.
    /// </summary>
    public interface IWizardPanel
    {
        /// <summary>
        /// Gets the name the panel is navigated to by.
        /// </summary>
        string NavigateName { get; }

        /// <summary>
        /// Gets the name of the panel before this one in the wizard's sequence, or null.
        /// </summary>
        string PreviousName { get; }

        /// <summary>
        /// Gets the name of the panel after this one in the wizard's sequence, or null.
        /// </summary>
        string NextName { get; }

        /// <summary>
        /// Gets or sets whether the panel accepts input.
        /// </summary>
        bool Enabled { get; set; }

        /// <summary>
        /// Gets or sets the arguments the panel was navigated to with.
        /// </summary>
        object Arguments { get; set; }

        /// <summary>
        /// Called after the panel has been shown.
        /// </summary>
        void PanelShown();

        /// <summary>
        /// Called after the panel has been hidden.
        /// </summary>
        void PanelHidden();

        /// <summary>
        /// Asks the panel whether it may be left.
        /// </summary>
        /// <param name="reason">Why the wizard leaves the panel.</param>
        /// <returns><c>true</c> to allow it.</returns>
        bool QueryNavigateFrom(NavigateFromReasons reason);
    }
}
