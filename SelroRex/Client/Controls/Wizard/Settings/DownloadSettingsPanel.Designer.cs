using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SelroRex.Client.Controls.Wizard.Settings
{
	partial class DownloadSettingsPanel
	{
		private IContainer components;
		private ErrorProvider errorProvider;
		private FolderBrowserDialog folderBrowserDialog;
		private Label titleLabel;
		private Label folderLabel;
		private TextBox folderTextBox;
		private Button browseButton;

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
			folderBrowserDialog = new FolderBrowserDialog();
			titleLabel = new Label();
			folderLabel = new Label();
			folderTextBox = new TextBox();
			browseButton = new Button();
			((ISupportInitialize)errorProvider).BeginInit();
			SuspendLayout();
			//
			// errorProvider
			//
			errorProvider.ContainerControl = this;
			//
			// folderBrowserDialog
			//
			folderBrowserDialog.Description = "Choose the folder driver updates are downloaded to.";
			//
			// titleLabel
			//
			titleLabel.AutoSize = true;
			titleLabel.Font = new Font("Arial", 15.75F);
			titleLabel.Location = new Point(21, 8);
			titleLabel.Name = "titleLabel";
			titleLabel.Text = "Change My Download Options";
			//
			// folderLabel
			//
			folderLabel.Font = new Font("Arial", 9.75F);
			folderLabel.Location = new Point(24, 48);
			folderLabel.Name = "folderLabel";
			folderLabel.Size = new Size(120, 20);
			folderLabel.Text = "Download folder:";
			//
			// folderTextBox
			//
			folderTextBox.Font = new Font("Arial", 9.75F);
			folderTextBox.Location = new Point(150, 45);
			folderTextBox.Name = "folderTextBox";
			folderTextBox.Size = new Size(380, 22);
			folderTextBox.TabIndex = 0;
			//
			// browseButton
			//
			browseButton.FlatStyle = FlatStyle.System;
			browseButton.Font = new Font("Arial", 8.25F);
			browseButton.Location = new Point(550, 43);
			browseButton.Name = "browseButton";
			browseButton.Size = new Size(75, 27);
			browseButton.TabIndex = 1;
			browseButton.Text = "Browse...";
			browseButton.Click += OnBrowseButtonClick;
			//
			// DownloadSettingsPanel
			//
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			BackColor = SystemColors.Window;
			Controls.Add(titleLabel);
			Controls.Add(folderLabel);
			Controls.Add(folderTextBox);
			Controls.Add(browseButton);
			Name = "DownloadSettingsPanel";
			Size = new Size(715, 337);
			((ISupportInitialize)errorProvider).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
