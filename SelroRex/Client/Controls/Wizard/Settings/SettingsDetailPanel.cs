using System;
using System.Net;
using System.Windows.Forms;
using SelroRex.Client.Properties;
using SelroRex.Library;
using SyteVia.Common.Client;

namespace SelroRex.Client.Controls.Wizard.Settings
{
	/// <summary>
	/// "Change My Proxy Settings": whether a proxy server is used, its address, port and credentials; on save they
	/// are applied and the connection is checked.
	/// </summary>
	internal partial class SettingsDetailPanel : SettingsPanel
	{
		#region ...Constructors...

		public SettingsDetailPanel(Wizard.SettingsPanel owner) :
			base(owner)
		{
			InitializeComponent();
		}

		#endregion

		#region ...Methods...

		/// <summary>
		/// Writes the proxy settings, refused with the error provider when the address or the port is missing.
		/// </summary>
		public override bool ValidateSettings(CalnelioUserSettings userSettings)
		{
			int port = 0;

			errorProvider.Clear();

			if (useProxyCheckBox.Checked && addressTextBox.Text.Trim().Length == 0)
			{
				errorProvider.SetError(addressTextBox, "Enter the address of the proxy server.");
				return false;
			}

			// Empty or non-numeric text fails here as well as an out-of-range number, but only
			// while the proxy is on.
			if (useProxyCheckBox.Checked && (int.TryParse(portTextBox.Text, out port) == false || port < 1 || port > 65535))
			{
				errorProvider.SetError(portTextBox, "Enter a port from 1 to 65535.");
				return false;
			}

			ProxySettings proxySettings = userSettings.ProxySettings;

			proxySettings.IsActive = useProxyCheckBox.Checked;
			proxySettings.Address = addressTextBox.Text.Trim();
			// With the proxy off the port box is never parsed and port stays 0, so the stored port
			// is kept.
			if (port > 0)
				proxySettings.Port = port;
			proxySettings.UserName = userNameTextBox.Text;
			proxySettings.Password = passwordTextBox.Text;
			proxySettings.Save();

			return true;
		}

		/// <summary>
		/// Applies the saved proxy settings and validates the internet connection with them.
		/// </summary>
		/// <returns><c>true</c> when the connection works.</returns>
		public bool CheckDefaultSettings()
		{
			try
			{
				// Reads the host's settings, which the save button has just had this page write
				// and save; a false result returns without a message.
				if (Host().ApplyProxySettings(Host().GetUserSettings().ProxySettings) == false)
					return false;
			}
			catch (WebException)
			{
				MessageBox.Show(Resources.ConnectFailMessage, Host().GetProductName());
				return false;
			}

			// The outcome is read back after the validation rather than returned by it.
			Host().ValidateInternetConnection(true);

			return Host().IsInternetValidated();
		}

		#endregion

		#region ...Functions...

		protected override void LoadSettings()
		{
			ProxySettings proxySettings = GetUserSettings().ProxySettings;

			errorProvider.Clear();
			useProxyCheckBox.Checked = proxySettings.IsActive;
			addressTextBox.Text = proxySettings.Address;
			portTextBox.Text = proxySettings.Port.ToString();
			userNameTextBox.Text = proxySettings.UserName;
			passwordTextBox.Text = proxySettings.Password;
			// Assigning Checked its current value raises no change, so the enabled state of the
			// boxes is synced directly.
			OnUseProxyChanged(this, EventArgs.Empty);
		}

		private void OnUseProxyChanged(object sender, EventArgs e)
		{
			addressTextBox.Enabled = portTextBox.Enabled = userNameTextBox.Enabled = passwordTextBox.Enabled = useProxyCheckBox.Checked;
		}

		#endregion
	}
}
