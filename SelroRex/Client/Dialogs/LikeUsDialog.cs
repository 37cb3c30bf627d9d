/*
 * Shows a borderless dialog of clickable tiles and buttons that open web pages for rating,
 * sharing, following and creating an account, plus a pre-filled mail recommendation.
 * InitializeComponent builds nested rounded panels; in each lower tile the panel, its label and
 * its icon all share one click handler, so a click anywhere on the tile does the same thing. The
 * share and mail handlers read the distributor URL or name from the session; the other links are
 * fixed. Each handler catches its own failure, tags the exception's Data with the button's name
 * and passes it to ExceptionUtility.HandleException under "Client", so no error leaves the click
 * event.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing;

using SyteVia.Common;

namespace SelroRex.Client.Dialogs
{
    class LikeUsDialog : SessionDialog
    {
        #region Designer

		#region Member Variables

		/// <summary>
		/// Owns toolTip1, which is created with this container, so disposing the container in
		/// Dispose also disposes the tooltip.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private SyteVia.Common.Windows.UI.Controls.CustomPanel customPanel1;
		private SyteVia.Common.Windows.UI.Controls.CustomPanel customPanel2;
		private SyteVia.Common.Windows.UI.Controls.ImageButton closeButton;
		private PictureBox logoPictureBox;
		private PictureBox pictureBox2;
		private PictureBox pictureBox1;
		private Label label1;
		private SyteVia.Common.Windows.UI.Controls.ImageButton closeButton2;
		private SyteVia.Common.Windows.UI.Controls.CustomPanel customPanel3;
		private Label label2;
		private SyteVia.Common.Windows.UI.Controls.CustomPanel customPanel4;
		private Label label3;
		/// <summary>
		/// Panel, label7 and imageButton6 are all wired to CreateAccountButton_Click; the two
		/// follow tiles are wired the same way to their own handlers.
		/// </summary>
		private SyteVia.Common.Windows.UI.Controls.CustomPanel createAccountPanel;
		private SyteVia.Common.Windows.UI.Controls.CustomPanel twitterFollowPanel;
		private SyteVia.Common.Windows.UI.Controls.CustomPanel facebookFollowPanel;
		private Label label4;
		private SyteVia.Common.Windows.UI.Controls.ImageButton cnetButton;
        private ToolTip toolTip1;
		private Label label7;
		private SyteVia.Common.Windows.UI.Controls.ImageButton imageButton6;
		private SyteVia.Common.Windows.UI.Controls.ImageButton twitterTweetButton;
		private SyteVia.Common.Windows.UI.Controls.ImageButton emailButton;
		private SyteVia.Common.Windows.UI.Controls.ImageButton facebookShareButton;
		private Label label6;
		private SyteVia.Common.Windows.UI.Controls.ImageButton imageButton5;
		private Label label5;
		private SyteVia.Common.Windows.UI.Controls.ImageButton imageButton4;

		#endregion

        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
			SyteVia.Common.Windows.UI.Controls.CustomPanel.CustomPanelCurvature customPanelCurvature1 = new SyteVia.Common.Windows.UI.Controls.CustomPanel.CustomPanelCurvature();
			SyteVia.Common.Windows.UI.Controls.CustomPanel.CustomPanelCurvature customPanelCurvature2 = new SyteVia.Common.Windows.UI.Controls.CustomPanel.CustomPanelCurvature();
			SyteVia.Common.Windows.UI.Controls.CustomPanel.CustomPanelCurvature customPanelCurvature3 = new SyteVia.Common.Windows.UI.Controls.CustomPanel.CustomPanelCurvature();
			SyteVia.Common.Windows.UI.Controls.CustomPanel.CustomPanelCurvature customPanelCurvature4 = new SyteVia.Common.Windows.UI.Controls.CustomPanel.CustomPanelCurvature();
			SyteVia.Common.Windows.UI.Controls.CustomPanel.CustomPanelCurvature customPanelCurvature5 = new SyteVia.Common.Windows.UI.Controls.CustomPanel.CustomPanelCurvature();
			SyteVia.Common.Windows.UI.Controls.CustomPanel.CustomPanelCurvature customPanelCurvature6 = new SyteVia.Common.Windows.UI.Controls.CustomPanel.CustomPanelCurvature();
			SyteVia.Common.Windows.UI.Controls.CustomPanel.CustomPanelCurvature customPanelCurvature7 = new SyteVia.Common.Windows.UI.Controls.CustomPanel.CustomPanelCurvature();
			this.customPanel1 = new SyteVia.Common.Windows.UI.Controls.CustomPanel();
			this.closeButton2 = new SyteVia.Common.Windows.UI.Controls.ImageButton();
			this.closeButton = new SyteVia.Common.Windows.UI.Controls.ImageButton();
			this.customPanel2 = new SyteVia.Common.Windows.UI.Controls.CustomPanel();
			this.createAccountPanel = new SyteVia.Common.Windows.UI.Controls.CustomPanel();
			this.label7 = new System.Windows.Forms.Label();
			this.imageButton6 = new SyteVia.Common.Windows.UI.Controls.ImageButton();
			this.twitterFollowPanel = new SyteVia.Common.Windows.UI.Controls.CustomPanel();
			this.label6 = new System.Windows.Forms.Label();
			this.imageButton5 = new SyteVia.Common.Windows.UI.Controls.ImageButton();
			this.facebookFollowPanel = new SyteVia.Common.Windows.UI.Controls.CustomPanel();
			this.label5 = new System.Windows.Forms.Label();
			this.imageButton4 = new SyteVia.Common.Windows.UI.Controls.ImageButton();
			this.label4 = new System.Windows.Forms.Label();
			this.customPanel4 = new SyteVia.Common.Windows.UI.Controls.CustomPanel();
			this.emailButton = new SyteVia.Common.Windows.UI.Controls.ImageButton();
			this.facebookShareButton = new SyteVia.Common.Windows.UI.Controls.ImageButton();
			this.twitterTweetButton = new SyteVia.Common.Windows.UI.Controls.ImageButton();
			this.label3 = new System.Windows.Forms.Label();
			this.customPanel3 = new SyteVia.Common.Windows.UI.Controls.CustomPanel();
			this.cnetButton = new SyteVia.Common.Windows.UI.Controls.ImageButton();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.logoPictureBox = new System.Windows.Forms.PictureBox();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.customPanel1.SuspendLayout();
			this.customPanel2.SuspendLayout();
			this.createAccountPanel.SuspendLayout();
			this.twitterFollowPanel.SuspendLayout();
			this.facebookFollowPanel.SuspendLayout();
			this.customPanel4.SuspendLayout();
			this.customPanel3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// customPanel1
			// 
			this.customPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.customPanel1.BackColor = Color.FromArgb(1, 103, 204);
			this.customPanel1.BackColor2 = Color.FromArgb(82, 183, 246);
			this.customPanel1.BorderColor = System.Drawing.Color.Black;
			this.customPanel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.customPanel1.Controls.Add(this.closeButton2);
			this.customPanel1.Controls.Add(this.closeButton);
			this.customPanel1.Controls.Add(this.customPanel2);
			customPanelCurvature1.All = 50;
			customPanelCurvature1.Bottom = 50;
			customPanelCurvature1.BottomLeft = 50;
			customPanelCurvature1.BottomRight = 50;
			customPanelCurvature1.Top = 50;
			customPanelCurvature1.TopLeft = 50;
			customPanelCurvature1.TopRight = 50;
			this.customPanel1.Curvature = customPanelCurvature1;
			this.customPanel1.GradientDirection = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
			this.customPanel1.HeaderColor = System.Drawing.Color.LightGray;
			this.customPanel1.HeaderColor2 = System.Drawing.SystemColors.Window;
			this.customPanel1.HeaderFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
			this.customPanel1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.customPanel1.HeaderGradientDirection = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			this.customPanel1.HeaderImage = null;
			this.customPanel1.HeaderVisible = false;
			this.customPanel1.Image = null;
			this.customPanel1.ImageLocation = new System.Drawing.Point(4, 4);
			this.customPanel1.ImageSize = new System.Drawing.Size(0, 0);
			this.customPanel1.Location = new System.Drawing.Point(12, 12);
			this.customPanel1.Name = "customPanel1";
			this.customPanel1.ShadowColor = System.Drawing.Color.Gray;
			this.customPanel1.ShadowVisible = false;
			this.customPanel1.Size = new System.Drawing.Size(647, 480);
			this.customPanel1.TabIndex = 0;
			this.customPanel1.TextLocation = new System.Drawing.Point(0, 0);
			// 
			// closeButton2
			// 
			this.closeButton2.BackColor = Color.Transparent;
			this.closeButton2.Cursor = System.Windows.Forms.Cursors.Hand;
			this.closeButton2.DisabledImage = null;
			this.closeButton2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.closeButton2.Image = SelroRex.Client.Properties.Resources.likeUsClose;
			this.closeButton2.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
			this.closeButton2.Location = new System.Drawing.Point(504, 430);
			this.closeButton2.MouseOverImage = null;
			this.closeButton2.Name = "closeButton2";
			this.closeButton2.Size = new System.Drawing.Size(120, 41);
			this.closeButton2.TabIndex = 10;
			this.closeButton2.Text = "Close";
			this.closeButton2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.closeButton2.Click += new System.EventHandler(this.Close_Click);
			// 
			// closeButton
			// 
			this.closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.closeButton.BackColor = Color.Transparent;
			this.closeButton.Cursor = System.Windows.Forms.Cursors.Hand;
			this.closeButton.DisabledImage = null;
			this.closeButton.Image = SelroRex.Client.Properties.Resources.close;
			this.closeButton.Location = new System.Drawing.Point(617, 6);
			this.closeButton.MouseOverImage = SelroRex.Client.Properties.Resources.closeShadow;
			this.closeButton.Name = "closeButton";
			this.closeButton.Size = new System.Drawing.Size(25, 25);
			this.closeButton.TabIndex = 9;
			this.closeButton.Click += new System.EventHandler(this.Close_Click);
			// 
			// customPanel2
			// 
			this.customPanel2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.customPanel2.BackColor = System.Drawing.Color.White;
			this.customPanel2.BackColor2 = System.Drawing.Color.White;
			this.customPanel2.BorderColor = System.Drawing.Color.Black;
			this.customPanel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.customPanel2.Controls.Add(this.createAccountPanel);
			this.customPanel2.Controls.Add(this.twitterFollowPanel);
			this.customPanel2.Controls.Add(this.facebookFollowPanel);
			this.customPanel2.Controls.Add(this.label4);
			this.customPanel2.Controls.Add(this.customPanel4);
			this.customPanel2.Controls.Add(this.customPanel3);
			this.customPanel2.Controls.Add(this.label1);
			this.customPanel2.Controls.Add(this.pictureBox2);
			this.customPanel2.Controls.Add(this.pictureBox1);
			this.customPanel2.Controls.Add(this.logoPictureBox);
			customPanelCurvature2.All = 50;
			customPanelCurvature2.Bottom = 50;
			customPanelCurvature2.BottomLeft = 50;
			customPanelCurvature2.BottomRight = 50;
			customPanelCurvature2.Top = 50;
			customPanelCurvature2.TopLeft = 50;
			customPanelCurvature2.TopRight = 50;
			this.customPanel2.Curvature = customPanelCurvature2;
			this.customPanel2.GradientDirection = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
			this.customPanel2.HeaderColor = System.Drawing.Color.LightGray;
			this.customPanel2.HeaderColor2 = System.Drawing.SystemColors.Window;
			this.customPanel2.HeaderFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
			this.customPanel2.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.customPanel2.HeaderGradientDirection = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			this.customPanel2.HeaderImage = null;
			this.customPanel2.HeaderVisible = false;
			this.customPanel2.Image = null;
			this.customPanel2.ImageLocation = new System.Drawing.Point(4, 4);
			this.customPanel2.ImageSize = new System.Drawing.Size(0, 0);
			this.customPanel2.Location = new System.Drawing.Point(22, 23);
			this.customPanel2.Name = "customPanel2";
			this.customPanel2.ShadowColor = System.Drawing.Color.Gray;
			this.customPanel2.ShadowVisible = false;
			this.customPanel2.Size = new System.Drawing.Size(602, 404);
			this.customPanel2.TabIndex = 1;
			this.customPanel2.TextLocation = new System.Drawing.Point(0, 0);
			// 
			// createAccountPanel
			// 
			this.createAccountPanel.BackColor = System.Drawing.Color.White;
			this.createAccountPanel.BackColor2 = Color.FromArgb(234, 234, 234);
			this.createAccountPanel.BorderColor = Color.FromArgb(193, 193, 193);
			this.createAccountPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.createAccountPanel.BorderWidth = 1;
			this.createAccountPanel.Controls.Add(this.label7);
			this.createAccountPanel.Controls.Add(this.imageButton6);
			this.createAccountPanel.Cursor = System.Windows.Forms.Cursors.Hand;
			customPanelCurvature3.All = 25;
			customPanelCurvature3.Bottom = 25;
			customPanelCurvature3.BottomLeft = 25;
			customPanelCurvature3.BottomRight = 25;
			customPanelCurvature3.Top = 25;
			customPanelCurvature3.TopLeft = 25;
			customPanelCurvature3.TopRight = 25;
			this.createAccountPanel.Curvature = customPanelCurvature3;
			this.createAccountPanel.GradientDirection = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			this.createAccountPanel.HeaderColor = System.Drawing.Color.LightGray;
			this.createAccountPanel.HeaderColor2 = System.Drawing.SystemColors.Window;
			this.createAccountPanel.HeaderFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
			this.createAccountPanel.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.createAccountPanel.HeaderGradientDirection = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			this.createAccountPanel.HeaderImage = null;
			this.createAccountPanel.HeaderVisible = false;
			this.createAccountPanel.Image = null;
			this.createAccountPanel.ImageLocation = new System.Drawing.Point(4, 4);
			this.createAccountPanel.ImageSize = new System.Drawing.Size(0, 0);
			this.createAccountPanel.Location = new System.Drawing.Point(398, 310);
			this.createAccountPanel.Name = "createAccountPanel";
			this.createAccountPanel.ShadowColor = System.Drawing.Color.Gray;
			this.createAccountPanel.ShadowThickness = 4;
			this.createAccountPanel.Size = new System.Drawing.Size(188, 79);
			this.createAccountPanel.TabIndex = 19;
			this.createAccountPanel.TextLocation = new System.Drawing.Point(0, 0);
			this.toolTip1.SetToolTip(this.createAccountPanel, "Create SelroRex Account");
			this.createAccountPanel.Click += new System.EventHandler(this.CreateAccountButton_Click);
			// 
			// label7
			// 
			this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label7.ForeColor = System.Drawing.Color.DarkSlateGray;
			this.label7.Location = new System.Drawing.Point(77, 15);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(92, 48);
			this.label7.TabIndex = 6;
			this.label7.Text = "Create an Account";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.toolTip1.SetToolTip(this.label7, "Create SelroRex Account");
			this.label7.Click += new System.EventHandler(this.CreateAccountButton_Click);
			// 
			// imageButton6
			// 
			this.imageButton6.BackColor = Color.Transparent;
			this.imageButton6.Cursor = System.Windows.Forms.Cursors.Hand;
			this.imageButton6.DisabledImage = null;
			this.imageButton6.Image = SelroRex.Client.Properties.Resources.CALNELIO_Computer_48;
			this.imageButton6.Location = new System.Drawing.Point(18, 15);
			this.imageButton6.MouseOverImage = null;
			this.imageButton6.Name = "imageButton6";
			this.imageButton6.Size = new System.Drawing.Size(48, 48);
			this.imageButton6.TabIndex = 4;
			this.toolTip1.SetToolTip(this.imageButton6, "Create SelroRex Account");
			this.imageButton6.Click += new System.EventHandler(this.CreateAccountButton_Click);
			// 
			// twitterFollowPanel
			// 
			this.twitterFollowPanel.BackColor = System.Drawing.Color.White;
			this.twitterFollowPanel.BackColor2 = Color.FromArgb(234, 234, 234);
			this.twitterFollowPanel.BorderColor = Color.FromArgb(193, 193, 193);
			this.twitterFollowPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.twitterFollowPanel.BorderWidth = 1;
			this.twitterFollowPanel.Controls.Add(this.label6);
			this.twitterFollowPanel.Controls.Add(this.imageButton5);
			this.twitterFollowPanel.Cursor = System.Windows.Forms.Cursors.Hand;
			customPanelCurvature4.All = 25;
			customPanelCurvature4.Bottom = 25;
			customPanelCurvature4.BottomLeft = 25;
			customPanelCurvature4.BottomRight = 25;
			customPanelCurvature4.Top = 25;
			customPanelCurvature4.TopLeft = 25;
			customPanelCurvature4.TopRight = 25;
			this.twitterFollowPanel.Curvature = customPanelCurvature4;
			this.twitterFollowPanel.GradientDirection = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			this.twitterFollowPanel.HeaderColor = System.Drawing.Color.LightGray;
			this.twitterFollowPanel.HeaderColor2 = System.Drawing.SystemColors.Window;
			this.twitterFollowPanel.HeaderFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
			this.twitterFollowPanel.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.twitterFollowPanel.HeaderGradientDirection = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			this.twitterFollowPanel.HeaderImage = null;
			this.twitterFollowPanel.HeaderVisible = false;
			this.twitterFollowPanel.Image = null;
			this.twitterFollowPanel.ImageLocation = new System.Drawing.Point(4, 4);
			this.twitterFollowPanel.ImageSize = new System.Drawing.Size(0, 0);
			this.twitterFollowPanel.Location = new System.Drawing.Point(203, 310);
			this.twitterFollowPanel.Name = "twitterFollowPanel";
			this.twitterFollowPanel.ShadowColor = System.Drawing.Color.Gray;
			this.twitterFollowPanel.ShadowThickness = 4;
			this.twitterFollowPanel.Size = new System.Drawing.Size(188, 79);
			this.twitterFollowPanel.TabIndex = 18;
			this.twitterFollowPanel.TextLocation = new System.Drawing.Point(0, 0);
			this.toolTip1.SetToolTip(this.twitterFollowPanel, "Follow Us on Twitter");
			this.twitterFollowPanel.Click += new System.EventHandler(this.TwitterFollowButton_Click);
			// 
			// label6
			// 
			this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label6.ForeColor = System.Drawing.Color.DarkSlateGray;
			this.label6.Location = new System.Drawing.Point(77, 15);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(92, 48);
			this.label6.TabIndex = 6;
			this.label6.Text = "Follow Us on Twitter";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.toolTip1.SetToolTip(this.label6, "Follow Us on Twitter");
			this.label6.Click += new System.EventHandler(this.TwitterFollowButton_Click);
			// 
			// imageButton5
			// 
			this.imageButton5.BackColor = Color.Transparent;
			this.imageButton5.Cursor = System.Windows.Forms.Cursors.Hand;
			this.imageButton5.DisabledImage = null;
			this.imageButton5.Image = SelroRex.Client.Properties.Resources.logo_twitter;
			this.imageButton5.Location = new System.Drawing.Point(18, 15);
			this.imageButton5.MouseOverImage = null;
			this.imageButton5.Name = "imageButton5";
			this.imageButton5.Size = new System.Drawing.Size(48, 48);
			this.imageButton5.TabIndex = 3;
			this.toolTip1.SetToolTip(this.imageButton5, "Follow Us on Twitter");
			this.imageButton5.Click += new System.EventHandler(this.TwitterFollowButton_Click);
			// 
			// facebookFollowPanel
			// 
			this.facebookFollowPanel.BackColor = System.Drawing.Color.White;
			this.facebookFollowPanel.BackColor2 = Color.FromArgb(234, 234, 234);
			this.facebookFollowPanel.BorderColor = Color.FromArgb(193, 193, 193);
			this.facebookFollowPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.facebookFollowPanel.BorderWidth = 1;
			this.facebookFollowPanel.Controls.Add(this.label5);
			this.facebookFollowPanel.Controls.Add(this.imageButton4);
			this.facebookFollowPanel.Cursor = System.Windows.Forms.Cursors.Hand;
			customPanelCurvature5.All = 25;
			customPanelCurvature5.Bottom = 25;
			customPanelCurvature5.BottomLeft = 25;
			customPanelCurvature5.BottomRight = 25;
			customPanelCurvature5.Top = 25;
			customPanelCurvature5.TopLeft = 25;
			customPanelCurvature5.TopRight = 25;
			this.facebookFollowPanel.Curvature = customPanelCurvature5;
			this.facebookFollowPanel.GradientDirection = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			this.facebookFollowPanel.HeaderColor = System.Drawing.Color.LightGray;
			this.facebookFollowPanel.HeaderColor2 = System.Drawing.SystemColors.Window;
			this.facebookFollowPanel.HeaderFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
			this.facebookFollowPanel.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.facebookFollowPanel.HeaderGradientDirection = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			this.facebookFollowPanel.HeaderImage = null;
			this.facebookFollowPanel.HeaderVisible = false;
			this.facebookFollowPanel.Image = null;
			this.facebookFollowPanel.ImageLocation = new System.Drawing.Point(4, 4);
			this.facebookFollowPanel.ImageSize = new System.Drawing.Size(0, 0);
			this.facebookFollowPanel.Location = new System.Drawing.Point(8, 310);
			this.facebookFollowPanel.Name = "facebookFollowPanel";
			this.facebookFollowPanel.ShadowColor = System.Drawing.Color.Gray;
			this.facebookFollowPanel.ShadowThickness = 4;
			this.facebookFollowPanel.Size = new System.Drawing.Size(188, 79);
			this.facebookFollowPanel.TabIndex = 17;
			this.facebookFollowPanel.TextLocation = new System.Drawing.Point(0, 0);
			this.toolTip1.SetToolTip(this.facebookFollowPanel, "Follow Us on Facebook");
			this.facebookFollowPanel.Click += new System.EventHandler(this.FacebookFollowButton_Click);
			// 
			// label5
			// 
			this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label5.ForeColor = System.Drawing.Color.DarkSlateGray;
			this.label5.Location = new System.Drawing.Point(77, 15);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(92, 48);
			this.label5.TabIndex = 5;
			this.label5.Text = "Follow Us on Facebook";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.toolTip1.SetToolTip(this.label5, "Follow Us on Facebook");
			this.label5.Click += new System.EventHandler(this.FacebookFollowButton_Click);
			// 
			// imageButton4
			// 
			this.imageButton4.BackColor = Color.Transparent;
			this.imageButton4.Cursor = System.Windows.Forms.Cursors.Hand;
			this.imageButton4.DisabledImage = null;
			this.imageButton4.Image = SelroRex.Client.Properties.Resources.logo_facebook;
			this.imageButton4.Location = new System.Drawing.Point(18, 15);
			this.imageButton4.MouseOverImage = null;
			this.imageButton4.Name = "imageButton4";
			this.imageButton4.Size = new System.Drawing.Size(48, 48);
			this.imageButton4.TabIndex = 4;
			this.toolTip1.SetToolTip(this.imageButton4, "Follow Us on Facebook");
			this.imageButton4.Click += new System.EventHandler(this.FacebookFollowButton_Click);
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label4.ForeColor = System.Drawing.Color.DarkSlateGray;
			this.label4.Location = new System.Drawing.Point(26, 289);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(292, 18);
			this.label4.TabIndex = 16;
			this.label4.Text = "Join the SelroRex Community:";
			// 
			// customPanel4
			// 
			this.customPanel4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.customPanel4.BackColor = System.Drawing.Color.White;
			this.customPanel4.BackColor2 = Color.FromArgb(234, 234, 234);
			this.customPanel4.BorderColor = Color.FromArgb(193, 193, 193);
			this.customPanel4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.customPanel4.BorderWidth = 1;
			this.customPanel4.Controls.Add(this.emailButton);
			this.customPanel4.Controls.Add(this.facebookShareButton);
			this.customPanel4.Controls.Add(this.twitterTweetButton);
			this.customPanel4.Controls.Add(this.label3);
			customPanelCurvature6.All = 25;
			customPanelCurvature6.Bottom = 25;
			customPanelCurvature6.BottomLeft = 25;
			customPanelCurvature6.BottomRight = 25;
			customPanelCurvature6.Top = 25;
			customPanelCurvature6.TopLeft = 25;
			customPanelCurvature6.TopRight = 25;
			this.customPanel4.Curvature = customPanelCurvature6;
			this.customPanel4.GradientDirection = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			this.customPanel4.HeaderColor = System.Drawing.Color.LightGray;
			this.customPanel4.HeaderColor2 = System.Drawing.SystemColors.Window;
			this.customPanel4.HeaderFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
			this.customPanel4.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.customPanel4.HeaderGradientDirection = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			this.customPanel4.HeaderImage = null;
			this.customPanel4.HeaderVisible = false;
			this.customPanel4.Image = null;
			this.customPanel4.ImageLocation = new System.Drawing.Point(4, 4);
			this.customPanel4.ImageSize = new System.Drawing.Size(0, 0);
			this.customPanel4.Location = new System.Drawing.Point(8, 201);
			this.customPanel4.Name = "customPanel4";
			this.customPanel4.ShadowColor = System.Drawing.Color.Gray;
			this.customPanel4.ShadowThickness = 4;
			this.customPanel4.Size = new System.Drawing.Size(586, 73);
			this.customPanel4.TabIndex = 15;
			this.customPanel4.TextLocation = new System.Drawing.Point(0, 0);
			// 
			// emailButton
			// 
			this.emailButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.emailButton.BackColor = Color.Transparent;
			this.emailButton.Cursor = System.Windows.Forms.Cursors.Hand;
			this.emailButton.DisabledImage = null;
			this.emailButton.Image = SelroRex.Client.Properties.Resources.email;
			this.emailButton.Location = new System.Drawing.Point(520, 10);
			this.emailButton.MouseOverImage = null;
			this.emailButton.Name = "emailButton";
			this.emailButton.Size = new System.Drawing.Size(48, 48);
			this.emailButton.TabIndex = 4;
			this.toolTip1.SetToolTip(this.emailButton, "Email About Us");
			this.emailButton.Click += new System.EventHandler(this.EmailButton_Click);
			// 
			// facebookShareButton
			// 
			this.facebookShareButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.facebookShareButton.BackColor = Color.Transparent;
			this.facebookShareButton.Cursor = System.Windows.Forms.Cursors.Hand;
			this.facebookShareButton.DisabledImage = null;
			this.facebookShareButton.Image = SelroRex.Client.Properties.Resources.logo_facebook;
			this.facebookShareButton.Location = new System.Drawing.Point(416, 10);
			this.facebookShareButton.MouseOverImage = null;
			this.facebookShareButton.Name = "facebookShareButton";
			this.facebookShareButton.Size = new System.Drawing.Size(48, 48);
			this.facebookShareButton.TabIndex = 3;
			this.toolTip1.SetToolTip(this.facebookShareButton, "Post About Us on Facebook");
			this.facebookShareButton.Click += new System.EventHandler(this.FacebookShareButton_Click);
			// 
			// twitterTweetButton
			// 
			this.twitterTweetButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.twitterTweetButton.BackColor = Color.Transparent;
			this.twitterTweetButton.Cursor = System.Windows.Forms.Cursors.Hand;
			this.twitterTweetButton.DisabledImage = null;
			this.twitterTweetButton.Image = SelroRex.Client.Properties.Resources.logo_twitter;
			this.twitterTweetButton.Location = new System.Drawing.Point(468, 10);
			this.twitterTweetButton.MouseOverImage = null;
			this.twitterTweetButton.Name = "twitterTweetButton";
			this.twitterTweetButton.Size = new System.Drawing.Size(48, 48);
			this.twitterTweetButton.TabIndex = 2;
			this.toolTip1.SetToolTip(this.twitterTweetButton, "Tweet About Us on Twitter");
			this.twitterTweetButton.Click += new System.EventHandler(this.TwitterTweetButton_Click);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label3.ForeColor = System.Drawing.Color.DarkSlateGray;
			this.label3.Location = new System.Drawing.Point(18, 26);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(311, 18);
			this.label3.TabIndex = 0;
			this.label3.Text = "Spread the Word about SelroRex";
			// 
			// customPanel3
			// 
			this.customPanel3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.customPanel3.BackColor = System.Drawing.Color.White;
			this.customPanel3.BackColor2 = Color.FromArgb(234, 234, 234);
			this.customPanel3.BorderColor = Color.FromArgb(193, 193, 193);
			this.customPanel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.customPanel3.BorderWidth = 1;
			this.customPanel3.Controls.Add(this.cnetButton);
			this.customPanel3.Controls.Add(this.label2);
			customPanelCurvature7.All = 25;
			customPanelCurvature7.Bottom = 25;
			customPanelCurvature7.BottomLeft = 25;
			customPanelCurvature7.BottomRight = 25;
			customPanelCurvature7.Top = 25;
			customPanelCurvature7.TopLeft = 25;
			customPanelCurvature7.TopRight = 25;
			this.customPanel3.Curvature = customPanelCurvature7;
			this.customPanel3.GradientDirection = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			this.customPanel3.HeaderColor = System.Drawing.Color.LightGray;
			this.customPanel3.HeaderColor2 = System.Drawing.SystemColors.Window;
			this.customPanel3.HeaderFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
			this.customPanel3.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.customPanel3.HeaderGradientDirection = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			this.customPanel3.HeaderImage = null;
			this.customPanel3.HeaderVisible = false;
			this.customPanel3.Image = null;
			this.customPanel3.ImageLocation = new System.Drawing.Point(4, 4);
			this.customPanel3.ImageSize = new System.Drawing.Size(0, 0);
			this.customPanel3.Location = new System.Drawing.Point(8, 122);
			this.customPanel3.Name = "customPanel3";
			this.customPanel3.ShadowColor = System.Drawing.Color.Gray;
			this.customPanel3.ShadowThickness = 4;
			this.customPanel3.Size = new System.Drawing.Size(586, 73);
			this.customPanel3.TabIndex = 14;
			this.customPanel3.TextLocation = new System.Drawing.Point(0, 0);
			// 
			// cnetButton
			// 
			this.cnetButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.cnetButton.BackColor = Color.Transparent;
			this.cnetButton.Cursor = System.Windows.Forms.Cursors.Hand;
			this.cnetButton.DisabledImage = null;
			this.cnetButton.Image = SelroRex.Client.Properties.Resources.cnetButton;
			this.cnetButton.Location = new System.Drawing.Point(415, 9);
			this.cnetButton.MouseOverImage = null;
			this.cnetButton.Name = "cnetButton";
			this.cnetButton.Size = new System.Drawing.Size(153, 50);
			this.cnetButton.TabIndex = 1;
			this.toolTip1.SetToolTip(this.cnetButton, "Rate and Review SelroRex on CNET.com");
			this.cnetButton.Click += new System.EventHandler(this.CNetButton_Click);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label2.ForeColor = System.Drawing.Color.DarkSlateGray;
			this.label2.Location = new System.Drawing.Point(18, 26);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(337, 18);
			this.label2.TabIndex = 0;
			this.label2.Text = "Rate and Review SelroRex on CNET";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label1.ForeColor = System.Drawing.Color.DarkGreen;
			this.label1.Location = new System.Drawing.Point(5, 94);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(340, 16);
			this.label1.TabIndex = 13;
			this.label1.Text = "Download Drivers Absolutely Free with SelroRex!";
			// 
			// pictureBox2
			// 
			this.pictureBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.pictureBox2.Image = SelroRex.Client.Properties.Resources.logo_norton_partner;
			this.pictureBox2.Location = new System.Drawing.Point(299, 8);
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.Size = new System.Drawing.Size(144, 69);
			this.pictureBox2.TabIndex = 12;
			this.pictureBox2.TabStop = false;
			// 
			// pictureBox1
			// 
			this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.pictureBox1.Image = SelroRex.Client.Properties.Resources.logo_microsoft_partner;
			this.pictureBox1.Location = new System.Drawing.Point(444, 8);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(150, 68);
			this.pictureBox1.TabIndex = 11;
			this.pictureBox1.TabStop = false;
			// 
			// logoPictureBox
			// 
			this.logoPictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.logoPictureBox.BackColor = System.Drawing.Color.White;
			this.logoPictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
			this.logoPictureBox.Image = SelroRex.Client.Properties.Resources.selrorex_tiny;
			this.logoPictureBox.Location = new System.Drawing.Point(8, 8);
			this.logoPictureBox.Name = "logoPictureBox";
			this.logoPictureBox.Size = new System.Drawing.Size(156, 69);
			this.logoPictureBox.TabIndex = 10;
			this.logoPictureBox.TabStop = false;
			// 
			// LikeUsDialog
			// 
			this.AcceptButton = this.closeButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = Color.MistyRose;
            this.CancelButton = this.closeButton;
            this.ClientSize = new System.Drawing.Size(671, 504);
            this.ControlBox = false;
            this.Controls.Add(this.customPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "LikeUsDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.customPanel1.ResumeLayout(false);
            this.customPanel2.ResumeLayout(false);
            this.customPanel2.PerformLayout();
            this.createAccountPanel.ResumeLayout(false);
            this.twitterFollowPanel.ResumeLayout(false);
            this.facebookFollowPanel.ResumeLayout(false);
            this.customPanel4.ResumeLayout(false);
            this.customPanel4.PerformLayout();
            this.customPanel3.ResumeLayout(false);
            this.customPanel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion Designer

		/// <summary>
		/// Always true for this dialog; nothing in the getter depends on state.
		/// </summary>
		public override bool HasTransparentBackground
        {
            get
			{
                return true;
            }
        }

        /// <summary>
        /// Builds the same controls as the other constructor but passes no controller to the
        /// SessionDialog base.
        /// </summary>
        public LikeUsDialog()
        {
            InitializeComponent();
        }

		public LikeUsDialog(ClientWizardController controller) : base(controller)
        {
            InitializeComponent();
        }

		protected override void Dispose(bool disposing)
		{
			// The components container is released only on an explicit Dispose call, not on the
			// finalizer path where disposing is false.
			if (disposing && components != null)
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		private void Close_Click(object sender, System.EventArgs e)
		{
			// Setting DialogResult closes a form shown modally. Both close buttons route here, and
			// closeButton is also the Accept and Cancel button, so Enter, Esc and either click all
			// end the dialog as Cancel.
			DialogResult = DialogResult.Cancel;
		}

		private void CNetButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				WindowsUtility.OpenDefaultBrowser("http://download.cnet.com/SelroRex/3000-18512_4-75548155.html#rateit");
			}
			catch(Exception ex)
			{
				// Each handler uses its own button name as both key and value, so the handled
				// exception shows which click failed.
				ex.Data.Add("CNetButton", "CNetButton");
				ExceptionUtility.HandleException(ex, "Client");
			}		
		}

		private void TwitterTweetButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				// EscapeDataString keeps the distributor URL as a single query value, e.g.
				// "x/y?z=1" becomes "x%2Fy%3Fz%3D1" instead of adding its own parameters.
				WindowsUtility.OpenDefaultBrowser(string.Format("http://twitter.com/share?url={0}",
					Uri.EscapeDataString(GetSession().GetConfig().DistributorURL)));
			}
			catch(Exception ex)
			{
				ex.Data.Add("TwitterTweetButton", "TwitterTweetButton");
				ExceptionUtility.HandleException(ex, "Client");
			}				
		}

		private void FacebookShareButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				WindowsUtility.OpenDefaultBrowser(string.Format("http://www.facebook.com/sharer/sharer.php?u={0}",
					Uri.EscapeDataString(GetSession().GetConfig().DistributorURL)));
			}
			catch(Exception ex)
			{
				ex.Data.Add("FacebookShareButton", "FacebookShareButton");
				ExceptionUtility.HandleException(ex, "Client");
			}				
		}

		private void EmailButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				System.Diagnostics.Process email = new System.Diagnostics.Process();

				string subject = "Update Your SelroRex! - Program Recommendation";
				// The name and URL come from session getters, not from GetConfig as in the share
				// handlers. A line break separates the sentence from the link.
				string body = string.Format("Update your drivers to improve system performance and security at {0}!{1}{2}",
                    GetSession().GetDistributorName(), 
                    Environment.NewLine, 
                    GetSession().GetDistributorUrl());
				
				// The body is escaped with EscapeDataString, so the Windows newline "\r\n" becomes
				// "%0D%0A". Any "&" in the body is encoded and cannot end the Body parameter.
				email.StartInfo.FileName = string.Format("mailto:?Subject={0}&Body={1}", 
                    Uri.EscapeUriString(subject),
                    Uri.EscapeDataString(body));

				// Start hands the mailto string to the system's handler for that scheme. Dispose
				// then releases this Process object only.
				email.Start();
				email.Dispose();
			}
			catch(Exception ex)
			{
				ex.Data.Add("EmailButton", "EmailButton");
				ExceptionUtility.HandleException(ex, "Client");
			}		
			
		}

		private void FacebookFollowButton_Click(object sender, EventArgs e)
		{
			try
			{
				// The follow and account handlers open fixed addresses and read no session data.
				WindowsUtility.OpenDefaultBrowser("http://www.facebook.com/selrorex");
			}
			catch(Exception ex)
			{
				ex.Data.Add("FacebookFollowButton", "FacebookFollowButton");
				ExceptionUtility.HandleException(ex, "Client");
			}			
		}

		private void TwitterFollowButton_Click(object sender, EventArgs e)
		{
			try
			{
				WindowsUtility.OpenDefaultBrowser("http://www.twitter.com/SelroRex");
			}
			catch(Exception ex)
			{
				ex.Data.Add("TwitterFollowButton", "TwitterFollowButton");
				ExceptionUtility.HandleException(ex, "Client");
			}
		}

		private void CreateAccountButton_Click(object sender, EventArgs e)
		{
			try
			{
				WindowsUtility.OpenDefaultBrowser("https://secure.selrorex.example/secure/userLogin.aspx?action=create");
			}
			catch(Exception ex)
			{
				ex.Data.Add("CreateAccountButton", "CreateAccountButton");
				ExceptionUtility.HandleException(ex, "Client");
			}
			
		}

	}
}
