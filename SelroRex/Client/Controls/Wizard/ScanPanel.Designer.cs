using SyteVia.Common;
using SyteVia.Common.Graphics;
using SyteVia.Common.Windows.UI.Controls;
using SelroRex.Client.Dialogs;
using SelroRex.Client.Scan;
using System;
using System.Windows.Forms;

namespace SelroRex.Client.Controls.Wizard
{
    partial class ScanPanel
    {

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                if (Scanner != null)
                {
                    try
                    {
                        Scanner.Dispose();
                    }
                    catch
                    { }
                }
            }

            //Chain up...
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
			//Create a skinned panel...
			var contentCurvature = new CustomPanel.CustomPanelCurvature();
			var skinnedCurvature = new CustomPanel.CustomPanelCurvature();

			contentPanel = new CustomPanel();
			skinnedPanel1 = new CustomPanel();
			lblStatusLabel = new System.Windows.Forms.Label();
			lblStatusCaption = new System.Windows.Forms.Label();
			lblItemCount = new System.Windows.Forms.Label();
			lblItemName = new System.Windows.Forms.Label();
			lblItemNameDesc = new System.Windows.Forms.Label();
			lblItemCountDesc = new System.Windows.Forms.Label();
			btnStop = new System.Windows.Forms.Button();
			pbScanner = new System.Windows.Forms.ProgressBar();
			contentPanel.SuspendLayout();
			skinnedPanel1.SuspendLayout();
			this.SuspendLayout();

			contentPanel.BackColor = System.Drawing.SystemColors.Window;
			contentPanel.BackColor2 = System.Drawing.SystemColors.Window;
			contentPanel.BorderColor = System.Drawing.Color.Empty;
			contentPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			contentPanel.Controls.Add(this.skinnedPanel1);
			contentCurvature.All = 30;
			contentCurvature.BottomLeft = 30;
			contentCurvature.BottomRight = 30;
			contentCurvature.TopLeft = 30;
			contentCurvature.TopRight = 30;
			contentPanel.Curvature = contentCurvature;
			contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			contentPanel.GradientDirection = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
			contentPanel.HeaderColor = System.Drawing.Color.LightGray;
			contentPanel.HeaderColor2 = System.Drawing.SystemColors.Window;
			contentPanel.HeaderFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
			contentPanel.HeaderGradientDirection = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			contentPanel.HeaderImage = null;
			contentPanel.HeaderText = "";
			contentPanel.HeaderVisible = false;
			contentPanel.Image = null;
			contentPanel.ImageLocation = new System.Drawing.Point(4, 4);
			contentPanel.Location = new System.Drawing.Point(0, 0);
			contentPanel.Name = "contentPanel";
			contentPanel.ShadowColor = System.Drawing.Color.Gray;
			contentPanel.ShadowThickness = 0;
			contentPanel.ShadowVisible = false;
			contentPanel.Size = new System.Drawing.Size(720, 279);
			contentPanel.TabIndex = 8;

			skinnedPanel1.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
			skinnedPanel1.BackColor = System.Drawing.SystemColors.Window;
			skinnedPanel1.BackColor2 = System.Drawing.SystemColors.Window;
			skinnedPanel1.BorderColor = System.Drawing.Color.Gray;
			skinnedPanel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			skinnedPanel1.BorderWidth = 1;
			skinnedPanel1.Controls.Add(this.lblStatusLabel);
			skinnedPanel1.Controls.Add(this.lblStatusCaption);
			skinnedPanel1.Controls.Add(this.lblItemCount);
			skinnedPanel1.Controls.Add(this.lblItemName);
			skinnedPanel1.Controls.Add(this.lblItemNameDesc);
			skinnedPanel1.Controls.Add(this.lblItemCountDesc);
			skinnedPanel1.Controls.Add(btnStop);
			skinnedPanel1.Controls.Add(pbScanner);
			skinnedCurvature.All = 30;
			skinnedCurvature.BottomLeft = 30;
			skinnedCurvature.BottomRight = 30;
			skinnedCurvature.TopLeft = 30;
			skinnedCurvature.TopRight = 30;
			skinnedPanel1.Curvature = skinnedCurvature;
			skinnedPanel1.GradientDirection = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
			skinnedPanel1.HeaderColor = System.Drawing.Color.LightGray;
			skinnedPanel1.HeaderColor2 = System.Drawing.SystemColors.Window;
			skinnedPanel1.HeaderFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
			skinnedPanel1.HeaderGradientDirection = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			skinnedPanel1.HeaderImage = global::SelroRex.Client.Properties.Resources.computerSearch;
			skinnedPanel1.HeaderText = "Driver Scan";
			skinnedPanel1.Image = null;
			skinnedPanel1.ImageLocation = new System.Drawing.Point(4, 4);
			skinnedPanel1.Location = new System.Drawing.Point(0, 0);
			skinnedPanel1.Name = "customPanel1";
			skinnedPanel1.ShadowColor = System.Drawing.Color.Gray;
			skinnedPanel1.Size = new System.Drawing.Size(713, 200);
			skinnedPanel1.TabIndex = 5;
			
			lblStatusLabel.AutoEllipsis = true;
			lblStatusLabel.Font = new System.Drawing.Font("Arial", 8.25F);
			lblStatusLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			lblStatusLabel.Location = new System.Drawing.Point(130, 112);
			lblStatusLabel.Name = "statusLabel";
			lblStatusLabel.Size = new System.Drawing.Size(260, 14);
			lblStatusLabel.TabIndex = 69;
			lblStatusLabel.Text = "Initializing";

			lblStatusCaption.AutoSize = true;
			lblStatusCaption.Font = new System.Drawing.Font("Arial", 8.25F);
			lblStatusCaption.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			lblStatusCaption.Location = new System.Drawing.Point(46, 112);
			lblStatusCaption.Name = "label1";
			lblStatusCaption.Size = new System.Drawing.Size(41, 14);
			lblStatusCaption.TabIndex = 68;
			lblStatusCaption.Text = "Status:";

			lblItemCount.AutoSize = true;
			lblItemCount.Font = new System.Drawing.Font("Arial", 8.25F);
			lblItemCount.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			lblItemCount.Location = new System.Drawing.Point(130, 130);
			lblItemCount.Name = "itemCountLabel";
			lblItemCount.Size = new System.Drawing.Size(0, 14);
			lblItemCount.TabIndex = 67;

			lblItemName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			lblItemName.AutoEllipsis = true;
			lblItemName.Font = new System.Drawing.Font("Arial", 8.25F);
			lblItemName.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			lblItemName.Location = new System.Drawing.Point(130, 150);
			lblItemName.Name = "itemNameLabel";
			lblItemName.Size = new System.Drawing.Size(516, 14);
			lblItemName.TabIndex = 66;

			lblItemNameDesc.AutoSize = true;
			lblItemNameDesc.Font = new System.Drawing.Font("Arial", 8.25F);
			lblItemNameDesc.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			lblItemNameDesc.Location = new System.Drawing.Point(46, 150);
			lblItemNameDesc.Name = "label7";
			lblItemNameDesc.Size = new System.Drawing.Size(29, 14);
			lblItemNameDesc.TabIndex = 65;
			lblItemNameDesc.Text = "Item:";

			lblItemCountDesc.AutoSize = true;
			lblItemCountDesc.Font = new System.Drawing.Font("Arial", 8.25F);
			lblItemCountDesc.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			lblItemCountDesc.Location = new System.Drawing.Point(46, 130);
			lblItemCountDesc.Name = "label4";
			lblItemCountDesc.Size = new System.Drawing.Size(80, 14);
			lblItemCountDesc.TabIndex = 64;
			lblItemCountDesc.Text = "Items scanned:";

			btnStop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			btnStop.Location = new System.Drawing.Point(603, 59);
			btnStop.Name = "stopButton";
			btnStop.Size = new System.Drawing.Size(88, 32);
			btnStop.TabIndex = 1;
			btnStop.Text = "Stop";
			btnStop.UseVisualStyleBackColor = true;
			btnStop.Click += new System.EventHandler(this.btnStop_Click);

			pbScanner.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			pbScanner.Location = new System.Drawing.Point(40, 59);
			pbScanner.MarqueeAnimationSpeed = 50;
			pbScanner.Name = "scanProgressBar";
			pbScanner.Size = new System.Drawing.Size(557, 32);
			pbScanner.TabIndex = 0;

			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(contentPanel);
			this.Name = "ScanPanel";
			this.Size = new System.Drawing.Size(720, 279);
			
			
			contentPanel.ResumeLayout(false);
			
			skinnedPanel1.ResumeLayout(false);
			skinnedPanel1.PerformLayout();
			this.ResumeLayout(false);
        }

        protected Scanner Scanner;
        private bool _isScanCanceled;
        private bool _useMarqueeProgressBarStyle;
        private int _itemIndex;
        private object _mutex = new object();
        private DateTime _scanTime = DateTime.MinValue;
        private int _itemCount = 10;
        private TimeSpan _scanDuration = TimeSpan.MinValue;

        private System.ComponentModel.IContainer components;
        private CustomPanel contentPanel;
        private CustomPanel skinnedPanel1;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.ProgressBar pbScanner;
        private System.Windows.Forms.Label lblStatusLabel;
        private System.Windows.Forms.Label lblStatusCaption;
        private System.Windows.Forms.Label lblItemCount;
        private System.Windows.Forms.Label lblItemName;
        private System.Windows.Forms.Label lblItemNameDesc;
        private System.Windows.Forms.Label lblItemCountDesc;
    }
}
