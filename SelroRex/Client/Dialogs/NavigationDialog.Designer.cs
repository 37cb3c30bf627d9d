using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using SyteVia.Common.Windows.UI.Controls;

namespace SelroRex.Client.Dialogs
{
	partial class NavigationDialog
	{
		private CustomPanel framePanel;
		private Label messageLabel;
		private Button scanButton;
		private Button settingsButton;
		private Button cancelButton;
		private Button exitButton;

		private void InitializeComponent()
		{
			CustomPanel.CustomPanelCurvature frameCurvature = new CustomPanel.CustomPanelCurvature();
			framePanel = new CustomPanel();
			messageLabel = new Label();
			scanButton = new Button();
			settingsButton = new Button();
			cancelButton = new Button();
			exitButton = new Button();
			framePanel.SuspendLayout();
			SuspendLayout();
			//
			// framePanel
			//
			framePanel.BackColor = SystemColors.Window;
			framePanel.BackColor2 = SystemColors.Window;
			framePanel.BorderColor = Color.Black;
			framePanel.BorderStyle = BorderStyle.FixedSingle;
			framePanel.BorderWidth = 1;
			framePanel.Controls.Add(messageLabel);
			framePanel.Controls.Add(scanButton);
			framePanel.Controls.Add(settingsButton);
			framePanel.Controls.Add(cancelButton);
			framePanel.Controls.Add(exitButton);
			frameCurvature.All = 20;
			framePanel.Curvature = frameCurvature;
			framePanel.Dock = DockStyle.Fill;
			framePanel.GradientDirection = LinearGradientMode.Horizontal;
			framePanel.HeaderColor = Color.FromArgb(82, 183, 246);
			framePanel.HeaderColor2 = Color.FromArgb(1, 103, 204);
			framePanel.HeaderFont = new Font("Arial", 11.25F, FontStyle.Bold);
			framePanel.HeaderForeColor = Color.White;
			framePanel.HeaderGradientDirection = LinearGradientMode.Horizontal;
			framePanel.HeaderHeight = 32;
			framePanel.HeaderImage = null;
			framePanel.HeaderText = "Your Machine";
			framePanel.HeaderVisible = true;
			framePanel.Name = "framePanel";
			framePanel.ShadowVisible = false;
			//
			// messageLabel
			//
			messageLabel.Font = new Font("Arial", 9.75F);
			messageLabel.Location = new Point(20, 48);
			messageLabel.Name = "messageLabel";
			messageLabel.Size = new Size(440, 50);
			messageLabel.Text = "Your machine ({0} {1}) could not be fully recognized. Scan it as it is, or choose its manufacturer and model in the settings.";
			//
			// scanButton
			//
			scanButton.DialogResult = DialogResult.OK;
			scanButton.Font = new Font("Arial", 8.25F);
			scanButton.Location = new Point(20, 108);
			scanButton.Name = "scanButton";
			scanButton.Size = new Size(100, 27);
			scanButton.TabIndex = 0;
			scanButton.Text = "Scan";
			//
			// settingsButton
			//
			settingsButton.DialogResult = DialogResult.Yes;
			settingsButton.Font = new Font("Arial", 8.25F);
			settingsButton.Location = new Point(130, 108);
			settingsButton.Name = "settingsButton";
			settingsButton.Size = new Size(120, 27);
			settingsButton.TabIndex = 1;
			settingsButton.Text = "Choose My Machine";
			//
			// cancelButton
			//
			cancelButton.DialogResult = DialogResult.Cancel;
			cancelButton.Font = new Font("Arial", 8.25F);
			cancelButton.Location = new Point(260, 108);
			cancelButton.Name = "cancelButton";
			cancelButton.Size = new Size(100, 27);
			cancelButton.TabIndex = 2;
			cancelButton.Text = "Not Now";
			//
			// exitButton
			//
			exitButton.DialogResult = DialogResult.Abort;
			exitButton.Font = new Font("Arial", 8.25F);
			exitButton.Location = new Point(370, 108);
			exitButton.Name = "exitButton";
			exitButton.Size = new Size(90, 27);
			exitButton.TabIndex = 3;
			exitButton.Text = "Exit";
			//
			// NavigationDialog
			//
			AcceptButton = scanButton;
			CancelButton = cancelButton;
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(480, 156);
			Controls.Add(framePanel);
			Name = "NavigationDialog";
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Your Machine";
			framePanel.ResumeLayout(false);
			ResumeLayout(false);
		}
	}
}
