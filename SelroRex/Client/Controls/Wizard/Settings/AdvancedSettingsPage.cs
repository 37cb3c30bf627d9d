namespace SelroRex.Client.Controls.Wizard.Settings
{
	/// <summary>
	/// A settings page shown with the content area expanded (MainForm); no button of the settings panel opens it.
	/// </summary>
	internal class AdvancedSettingsPage : SettingsPanel
	{
		/// <summary>
		/// Adds nothing of its own; all behaviour comes from SettingsPanel.
		/// </summary>
		public AdvancedSettingsPage(Wizard.SettingsPanel owner) :
			base(owner)
		{}
	}
}
