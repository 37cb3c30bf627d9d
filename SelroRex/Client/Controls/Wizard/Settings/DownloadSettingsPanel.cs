using System;
using System.IO;
using System.Windows.Forms;
using SelroRex.Library;

namespace SelroRex.Client.Controls.Wizard.Settings
{
	/// <summary>
	/// "Change My Download Options": the folder driver updates are downloaded to.
	/// </summary>
	internal partial class DownloadSettingsPanel : SettingsPanel
	{
		#region ...Constructors...

		public DownloadSettingsPanel(Wizard.SettingsPanel owner) :
			base(owner)
		{
			InitializeComponent();
		}

		#endregion

		#region ...Methods...

		/// <summary>
		/// Writes the download folder; an empty folder, a relative one or one that does not exist is refused with the
		/// error provider.
		/// </summary>
		public override bool ValidateSettings(CalnelioUserSettings userSettings)
		{
			// Trimmed, so surrounding spaces are neither checked nor saved.
			string folder = folderTextBox.Text.Trim();

			// Clears an earlier error, so a valid retry shows none.
			errorProvider.Clear();

			// Invalid characters are tested before IsPathRooted, which can throw on them.
			if (folder.Length == 0 || folder.IndexOfAny(Path.GetInvalidPathChars()) >= 0 || Path.IsPathRooted(folder) == false || Directory.Exists(folder) == false)
			{
				errorProvider.SetError(folderTextBox, "Choose an existing folder.");
				return false;
			}

			// Written only once every check passes. On false the settings are left unchanged.
			userSettings.DownloadManagerSettings.DownloadLocation = folder;

			return true;
		}

		#endregion

		#region ...Functions...

		protected override void LoadSettings()
		{
			errorProvider.Clear();
			folderTextBox.Text = GetUserSettings().DownloadManagerSettings.DownloadLocation;
		}

		private void OnBrowseButtonClick(object sender, EventArgs e)
		{
			// The browser opens at the folder typed so far.
			folderBrowserDialog.SelectedPath = folderTextBox.Text;

			if (folderBrowserDialog.ShowDialog(this) == DialogResult.OK)
				folderTextBox.Text = folderBrowserDialog.SelectedPath;
		}

		#endregion
	}
}
