using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SelroRex.Client.Controls.Wizard.Settings
{
	partial class SettingsDetailPanel
	{
		private IContainer components;
		private ErrorProvider errorProvider;
		private Label titleLabel;
		private CheckBox useProxyCheckBox;
		private Label addressLabel;
		private TextBox addressTextBox;
		private Label portLabel;
		private TextBox portTextBox;
		private Label userNameLabel;
		private TextBox userNameTextBox;
		private Label passwordLabel;
		private TextBox passwordTextBox;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();

			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			components = new Container();
			errorProvider = new ErrorProvider(components);
			titleLabel = new Label();
			useProxyCheckBox = new CheckBox();
			addressLabel = new Label();
			addressTextBox = new TextBox();
			portLabel = new Label();
			portTextBox = new TextBox();
			userNameLabel = new Label();
			userNameTextBox = new TextBox();
			passwordLabel = new Label();
			passwordTextBox = new TextBox();
			((ISupportInitialize)errorProvider).BeginInit();
			SuspendLayout();
			//
			// errorProvider
			//
			errorProvider.ContainerControl = this;
			//
			// titleLabel
			//
			titleLabel.AutoSize = true;
			titleLabel.Font = new Font("Arial", 15.75F);
			titleLabel.Location = new Point(21, 8);
			titleLabel.Name = "titleLabel";
			titleLabel.Text = "Change My Proxy Settings";
			//
			// useProxyCheckBox
			//
			useProxyCheckBox.Font = new Font("Arial", 9.75F);
			useProxyCheckBox.Location = new Point(24, 40);
			useProxyCheckBox.Name = "useProxyCheckBox";
			useProxyCheckBox.Size = new Size(400, 24);
			useProxyCheckBox.TabIndex = 0;
			useProxyCheckBox.Text = "Connect to the internet through a proxy server";
			useProxyCheckBox.CheckedChanged += OnUseProxyChanged;
			//
			// addressLabel
			//
			addressLabel.Font = new Font("Arial", 9.75F);
			addressLabel.Location = new Point(44, 73);
			addressLabel.Name = "addressLabel";
			addressLabel.Size = new Size(100, 20);
			addressLabel.Text = "Address:";
			//
			// addressTextBox
			//
			addressTextBox.Font = new Font("Arial", 9.75F);
			addressTextBox.Location = new Point(150, 70);
			addressTextBox.Name = "addressTextBox";
			addressTextBox.Size = new Size(220, 22);
			addressTextBox.TabIndex = 1;
			//
			// portLabel
			//
			portLabel.Font = new Font("Arial", 9.75F);
			portLabel.Location = new Point(385, 73);
			portLabel.Name = "portLabel";
			portLabel.Size = new Size(40, 20);
			portLabel.Text = "Port:";
			//
			// portTextBox
			//
			portTextBox.Font = new Font("Arial", 9.75F);
			portTextBox.Location = new Point(430, 70);
			portTextBox.Name = "portTextBox";
			portTextBox.Size = new Size(60, 22);
			portTextBox.TabIndex = 2;
			//
			// userNameLabel
			//
			userNameLabel.Font = new Font("Arial", 9.75F);
			userNameLabel.Location = new Point(44, 101);
			userNameLabel.Name = "userNameLabel";
			userNameLabel.Size = new Size(100, 20);
			userNameLabel.Text = "User name:";
			//
			// userNameTextBox
			//
			userNameTextBox.Font = new Font("Arial", 9.75F);
			userNameTextBox.Location = new Point(150, 98);
			userNameTextBox.Name = "userNameTextBox";
			userNameTextBox.Size = new Size(220, 22);
			userNameTextBox.TabIndex = 3;
			//
			// passwordLabel
			//
			passwordLabel.Font = new Font("Arial", 9.75F);
			passwordLabel.Location = new Point(44, 129);
			passwordLabel.Name = "passwordLabel";
			passwordLabel.Size = new Size(100, 20);
			passwordLabel.Text = "Password:";
			//
			// passwordTextBox
			//
			passwordTextBox.Font = new Font("Arial", 9.75F);
			passwordTextBox.Location = new Point(150, 126);
			passwordTextBox.Name = "passwordTextBox";
			passwordTextBox.Size = new Size(220, 22);
			passwordTextBox.TabIndex = 4;
			passwordTextBox.UseSystemPasswordChar = true;
			//
			// SettingsDetailPanel
			//
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			BackColor = SystemColors.Window;
			Controls.Add(titleLabel);
			Controls.Add(useProxyCheckBox);
			Controls.Add(addressLabel);
			Controls.Add(addressTextBox);
			Controls.Add(portLabel);
			Controls.Add(portTextBox);
			Controls.Add(userNameLabel);
			Controls.Add(userNameTextBox);
			Controls.Add(passwordLabel);
			Controls.Add(passwordTextBox);
			Name = "SettingsDetailPanel";
			Size = new Size(715, 337);
			((ISupportInitialize)errorProvider).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
