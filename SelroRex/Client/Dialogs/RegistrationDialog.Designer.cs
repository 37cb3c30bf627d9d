using System.Drawing;

namespace SelroRex.Client.Dialogs
{
    partial class RegistrationDialog
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            SyteVia.Common.Windows.UI.Controls.CustomPanel.CustomPanelCurvature customPanelCurvature1 = new SyteVia.Common.Windows.UI.Controls.CustomPanel.CustomPanelCurvature();
            this.customPanel1 = new SyteVia.Common.Windows.UI.Controls.CustomPanel();
            this.closeButton = new SyteVia.Common.Windows.UI.Controls.ImageButton();
            this.activationControl = new SelroRex.Client.Controls.ActivationControl();
            this.customPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // customPanel1
            // 
            this.customPanel1.BackColor = Color.FromArgb(1, 103, 204);
            this.customPanel1.BackColor2 = Color.FromArgb(82, 183, 246);
            this.customPanel1.BorderColor = System.Drawing.Color.Black;
            this.customPanel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.customPanel1.Controls.Add(this.closeButton);
            this.customPanel1.Controls.Add(this.activationControl);
            customPanelCurvature1.All = 30;
            this.customPanel1.Curvature = customPanelCurvature1;
            this.customPanel1.GradientDirection = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
            this.customPanel1.Location = new System.Drawing.Point(12, 12);
            this.customPanel1.Name = "customPanel1";
            this.customPanel1.Size = new System.Drawing.Size(460, 305);
            this.customPanel1.TabIndex = 0;
            // 
            // closeButton
            // 
            this.closeButton.BackColor = Color.Transparent;
            this.closeButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.closeButton.Image = SelroRex.Client.Properties.Resources.close;
            this.closeButton.Location = new System.Drawing.Point(428, 6);
            this.closeButton.MouseOverImage = SelroRex.Client.Properties.Resources.closeShadow;
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(25, 25);
            this.closeButton.TabIndex = 1;
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
            // 
            // activationControl
            // 
            this.activationControl.Location = new System.Drawing.Point(20, 35);
            this.activationControl.Name = "activationControl";
            this.activationControl.TabIndex = 0;
            // 
            // RegistrationDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = Color.MistyRose;
            this.CancelButton = this.closeButton;
            this.ClientSize = new System.Drawing.Size(484, 329);
            this.ControlBox = false;
            this.Controls.Add(this.customPanel1);
            this.Name = "RegistrationDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Free Registration";
            this.customPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private SyteVia.Common.Windows.UI.Controls.CustomPanel customPanel1;
        private SyteVia.Common.Windows.UI.Controls.ImageButton closeButton;
        private SelroRex.Client.Controls.ActivationControl activationControl;
    }
}
