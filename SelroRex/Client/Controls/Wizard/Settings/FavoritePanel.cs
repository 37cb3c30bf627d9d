namespace SelroRex.Client.Controls.Wizard.Settings
{
	/// <summary>
	/// "My Favorite Advertisements": a page whose button the settings panel keeps hidden.
	/// </summary>
	internal class FavoritePanel : SettingsPanel
	{
		/// <summary>
		/// Adds nothing of its own; all behaviour comes from SettingsPanel.
		/// </summary>
		public FavoritePanel(Wizard.SettingsPanel owner) :
			base(owner)
		{}
	}
}
