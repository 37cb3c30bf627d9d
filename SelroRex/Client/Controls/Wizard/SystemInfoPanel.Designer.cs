using SyteVia.Common.Windows.UI.Controls;

namespace SelroRex.Client.Controls.Wizard
{
    partial class SystemInfoPanel
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            //Chain up...
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            var curvature = new CustomPanel.CustomPanelCurvature();

            contentPanel = new CustomPanel();
            lblIntro = new System.Windows.Forms.Label();
            lblManufacturerCaption = new System.Windows.Forms.Label();
            lblManufacturer = new System.Windows.Forms.Label();
            lblModelCaption = new System.Windows.Forms.Label();
            lblModel = new System.Windows.Forms.Label();
            lblProductLineCaption = new System.Windows.Forms.Label();
            lblProductLine = new System.Windows.Forms.Label();
            lblOperatingSystemCaption = new System.Windows.Forms.Label();
            lblOperatingSystem = new System.Windows.Forms.Label();
            btnScan = new System.Windows.Forms.Button();
            contentPanel.SuspendLayout();
            this.SuspendLayout();

            contentPanel.BackColor = System.Drawing.SystemColors.Window;
            contentPanel.BackColor2 = System.Drawing.SystemColors.Window;
            contentPanel.BorderColor = System.Drawing.Color.Gray;
            contentPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            contentPanel.Controls.Add(lblIntro);
            contentPanel.Controls.Add(lblManufacturerCaption);
            contentPanel.Controls.Add(lblManufacturer);
            contentPanel.Controls.Add(lblModelCaption);
            contentPanel.Controls.Add(lblModel);
            contentPanel.Controls.Add(lblProductLineCaption);
            contentPanel.Controls.Add(lblProductLine);
            contentPanel.Controls.Add(lblOperatingSystemCaption);
            contentPanel.Controls.Add(lblOperatingSystem);
            contentPanel.Controls.Add(btnScan);
            curvature.All = 30;
            contentPanel.Curvature = curvature;
            contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            contentPanel.HeaderFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
            contentPanel.HeaderHeight = 28;
            contentPanel.HeaderText = "My Computer";
            contentPanel.HeaderVisible = true;
            contentPanel.Image = global::SelroRex.Client.Properties.Resources.computer;
            contentPanel.ImageLocation = new System.Drawing.Point(46, 90);
            contentPanel.Location = new System.Drawing.Point(0, 0);
            contentPanel.Name = "contentPanel";
            contentPanel.Size = new System.Drawing.Size(720, 279);
            contentPanel.TabIndex = 0;

            lblIntro.Font = new System.Drawing.Font("Arial", 9F);
            lblIntro.Location = new System.Drawing.Point(46, 44);
            lblIntro.Name = "lblIntro";
            lblIntro.Size = new System.Drawing.Size(480, 32);
            lblIntro.Text = "This is the computer we will scan. Scan it to find the drivers that are out of date.";

            SetRow(lblManufacturerCaption, lblManufacturer, "Manufacturer:", 90);
            SetRow(lblModelCaption, lblModel, "Model:", 114);
            SetRow(lblProductLineCaption, lblProductLine, "Product line:", 138);
            SetRow(lblOperatingSystemCaption, lblOperatingSystem, "Operating system:", 162);

            btnScan.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            btnScan.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
            btnScan.Location = new System.Drawing.Point(560, 90);
            btnScan.Name = "btnScan";
            btnScan.Size = new System.Drawing.Size(120, 40);
            btnScan.TabIndex = 1;
            btnScan.Text = "Scan Now";
            btnScan.UseVisualStyleBackColor = true;
            btnScan.Click += new System.EventHandler(this.btnScan_Click);

            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(contentPanel);
            this.Name = "SystemInfoPanel";
            this.Size = new System.Drawing.Size(720, 279);
            contentPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private static void SetRow(System.Windows.Forms.Label caption, System.Windows.Forms.Label value, string text, int top)
        {
            caption.AutoSize = true;
            caption.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
            caption.Location = new System.Drawing.Point(110, top);
            caption.Text = text;
            value.AutoEllipsis = true;
            value.Font = new System.Drawing.Font("Arial", 8.25F);
            value.Location = new System.Drawing.Point(230, top);
            value.Size = new System.Drawing.Size(310, 14);
        }

        private System.ComponentModel.IContainer components;
        private CustomPanel contentPanel;
        private System.Windows.Forms.Label lblIntro;
        private System.Windows.Forms.Label lblManufacturerCaption;
        private System.Windows.Forms.Label lblManufacturer;
        private System.Windows.Forms.Label lblModelCaption;
        private System.Windows.Forms.Label lblModel;
        private System.Windows.Forms.Label lblProductLineCaption;
        private System.Windows.Forms.Label lblProductLine;
        private System.Windows.Forms.Label lblOperatingSystemCaption;
        private System.Windows.Forms.Label lblOperatingSystem;
        private System.Windows.Forms.Button btnScan;
    }
}
