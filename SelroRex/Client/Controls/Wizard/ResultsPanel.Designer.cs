using SelroRex.Client.Controls.ResultListBox;
using SyteVia.Common.Windows.UI.Controls;

namespace SelroRex.Client.Controls.Wizard
{
    partial class ResultsPanel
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
            lblSummary = new System.Windows.Forms.Label();
            resultList = new ResultList();
            lblStatus = new System.Windows.Forms.Label();
            btnDownload = new System.Windows.Forms.Button();
            contentPanel.SuspendLayout();
            this.SuspendLayout();

            contentPanel.BackColor = System.Drawing.SystemColors.Window;
            contentPanel.BackColor2 = System.Drawing.SystemColors.Window;
            contentPanel.BorderColor = System.Drawing.Color.Gray;
            contentPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            contentPanel.Controls.Add(lblSummary);
            contentPanel.Controls.Add(resultList);
            contentPanel.Controls.Add(lblStatus);
            contentPanel.Controls.Add(btnDownload);
            curvature.All = 30;
            contentPanel.Curvature = curvature;
            contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            contentPanel.HeaderFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
            contentPanel.HeaderHeight = 28;
            contentPanel.HeaderImage = global::SelroRex.Client.Properties.Resources.computerSearch;
            contentPanel.HeaderText = "Scan Results";
            contentPanel.HeaderVisible = true;
            contentPanel.Location = new System.Drawing.Point(0, 0);
            contentPanel.Name = "contentPanel";
            contentPanel.Size = new System.Drawing.Size(720, 279);
            contentPanel.TabIndex = 0;

            lblSummary.AutoEllipsis = true;
            lblSummary.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
            lblSummary.Location = new System.Drawing.Point(20, 36);
            lblSummary.Name = "lblSummary";
            lblSummary.Size = new System.Drawing.Size(540, 16);

            resultList.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            resultList.Font = new System.Drawing.Font("Arial", 8.25F);
            resultList.Location = new System.Drawing.Point(20, 56);
            resultList.Name = "resultList";
            resultList.Size = new System.Drawing.Size(680, 170);
            resultList.TabIndex = 0;
            resultList.DeviceSelected += new System.EventHandler<DeviceFlagEventArgs>(this.resultList_DeviceSelected);

            lblStatus.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            lblStatus.AutoEllipsis = true;
            lblStatus.Font = new System.Drawing.Font("Arial", 8.25F);
            lblStatus.Location = new System.Drawing.Point(20, 238);
            lblStatus.Name = "lblStatus";
            lblStatus.Size = new System.Drawing.Size(540, 28);

            btnDownload.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            btnDownload.Enabled = false;
            btnDownload.Location = new System.Drawing.Point(580, 234);
            btnDownload.Name = "btnDownload";
            btnDownload.Size = new System.Drawing.Size(120, 32);
            btnDownload.TabIndex = 1;
            btnDownload.Text = "Download";
            btnDownload.UseVisualStyleBackColor = true;
            btnDownload.Click += new System.EventHandler(this.btnDownload_Click);

            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(contentPanel);
            this.Name = "ResultsPanel";
            this.Size = new System.Drawing.Size(720, 279);
            contentPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components;
        private CustomPanel contentPanel;
        private System.Windows.Forms.Label lblSummary;
        private ResultList resultList;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Button btnDownload;
    }
}
