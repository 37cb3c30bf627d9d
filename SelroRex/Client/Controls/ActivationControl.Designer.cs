namespace SelroRex.Client.Controls
{
    partial class ActivationControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing && GetContext() != null)
            {
                // detach from the controller and its service, which outlive this control
                GetContext().ValidatedRegistrationKey -= _controller_ValidatedRegistrationKey;
                GetContext().ValidatingRegistrationKey -= _controller_ValidatingRegistrationKey;
                GetContext().GetForFreeService().AuthenticateUserComplete -= Settings_AuthenticateUserComplete;
                GetContext().GetForFreeService().FacebookConnectComplete -= Settings_FacebookConnectComplete;
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActivationControl));
            SyteVia.Common.Windows.UI.Controls.CustomPanel.CustomPanelCurvature customPanelCurvature1 = new SyteVia.Common.Windows.UI.Controls.CustomPanel.CustomPanelCurvature();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.customPanel1 = new SyteVia.Common.Windows.UI.Controls.CustomPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.uxCreateAccount = new System.Windows.Forms.LinkLabel();
            this.facebookButton = new SyteVia.Common.Windows.UI.Controls.ImageButton();
            this.label5 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.passwordTextBox = new System.Windows.Forms.TextBox();
            this.emailTextBox = new System.Windows.Forms.TextBox();
            this.activateButton = new System.Windows.Forms.Button();
            this.imgValid = new System.Windows.Forms.PictureBox();
            this.customPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgValid)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // customPanel1
            // 
            this.customPanel1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.customPanel1.BackColor2 = System.Drawing.SystemColors.Window;
            this.customPanel1.BorderColor = System.Drawing.Color.Black;
            this.customPanel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.customPanel1.Controls.Add(this.label1);
            this.customPanel1.Controls.Add(this.uxCreateAccount);
            this.customPanel1.Controls.Add(this.facebookButton);
            this.customPanel1.Controls.Add(this.label5);
            this.customPanel1.Controls.Add(this.label3);
            this.customPanel1.Controls.Add(this.label2);
            this.customPanel1.Controls.Add(this.passwordTextBox);
            this.customPanel1.Controls.Add(this.emailTextBox);
            this.customPanel1.Controls.Add(this.activateButton);
            this.customPanel1.Controls.Add(this.imgValid);
            customPanelCurvature1.All = 20;
            customPanelCurvature1.Bottom = 20;
            customPanelCurvature1.BottomLeft = 20;
            customPanelCurvature1.BottomRight = 20;
            customPanelCurvature1.Top = 20;
            customPanelCurvature1.TopLeft = 20;
            customPanelCurvature1.TopRight = 20;
            this.customPanel1.Curvature = customPanelCurvature1;
            resources.ApplyResources(this.customPanel1, "customPanel1");
            this.customPanel1.GradientDirection = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
            this.customPanel1.HeaderColor = System.Drawing.Color.LightGray;
            this.customPanel1.HeaderColor2 = System.Drawing.SystemColors.Window;
            this.customPanel1.HeaderFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
            this.customPanel1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.customPanel1.HeaderGradientDirection = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.customPanel1.HeaderImage = null;
            this.customPanel1.Image = null;
            this.customPanel1.ImageLocation = new System.Drawing.Point(4, 4);
            this.customPanel1.ImageSize = new System.Drawing.Size(0, 0);
            this.customPanel1.Name = "customPanel1";
            this.customPanel1.ShadowColor = System.Drawing.Color.Gray;
            this.customPanel1.ShadowThickness = 3;
            this.customPanel1.TextLocation = new System.Drawing.Point(0, 0);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // uxCreateAccount
            // 
            this.uxCreateAccount.ActiveLinkColor = System.Drawing.Color.Blue;
            resources.ApplyResources(this.uxCreateAccount, "uxCreateAccount");
            this.uxCreateAccount.Name = "uxCreateAccount";
            this.uxCreateAccount.TabStop = true;
            this.uxCreateAccount.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.createAccount_LinkClicked);
            // 
            // facebookButton
            // 
            this.facebookButton.BackColor = System.Drawing.Color.Transparent;
            this.facebookButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.facebookButton.DisabledImage = null;
            this.facebookButton.Image = global::SelroRex.Client.Properties.Resources.facebookLogin;
            resources.ApplyResources(this.facebookButton, "facebookButton");
            this.facebookButton.MouseOverImage = null;
            this.facebookButton.Name = "facebookButton";
            this.facebookButton.Click += new System.EventHandler(this.facebookButton_Click);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // passwordTextBox
            // 
            resources.ApplyResources(this.passwordTextBox, "passwordTextBox");
            this.passwordTextBox.Name = "passwordTextBox";
            this.passwordTextBox.UseSystemPasswordChar = true;
            // 
            // emailTextBox
            // 
            resources.ApplyResources(this.emailTextBox, "emailTextBox");
            this.emailTextBox.Name = "emailTextBox";
            // 
            // activateButton
            // 
            resources.ApplyResources(this.activateButton, "activateButton");
            this.activateButton.Name = "activateButton";
            this.activateButton.UseVisualStyleBackColor = true;
            this.activateButton.Click += new System.EventHandler(this.button1_Click);
            // 
            // imgValid
            // 
            resources.ApplyResources(this.imgValid, "imgValid");
            this.imgValid.Name = "imgValid";
            this.imgValid.TabStop = false;
            // 
            // ActivationControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.customPanel1);
            this.DoubleBuffered = true;
            this.Name = "Activation";
            this.customPanel1.ResumeLayout(false);
            this.customPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgValid)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private SyteVia.Common.Windows.UI.Controls.CustomPanel customPanel1;
        private System.Windows.Forms.Button activateButton;
        private System.Windows.Forms.PictureBox imgValid;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox passwordTextBox;
        private System.Windows.Forms.TextBox emailTextBox;
        private System.Windows.Forms.Label label5;
        private SyteVia.Common.Windows.UI.Controls.ImageButton facebookButton;
        private System.Windows.Forms.LinkLabel uxCreateAccount;
        private System.Windows.Forms.Label label1;
    }
}
