namespace SyteVia.Common.Windows.UI.Wizard
{
    /// <summary>
    /// Why the wizard leaves a panel.
    /// </summary>
    public enum NavigateFromReasons
    {
        /// <summary>Going to another panel by name.</summary>
        Navigate,

        /// <summary>Going back through the history.</summary>
        Back,

        /// <summary>Closing the wizard.</summary>
        Finish
    }
}
