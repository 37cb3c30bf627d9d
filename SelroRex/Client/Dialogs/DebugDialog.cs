/*
 * Shows a read-only diagnostic window for one machine: the machine token and the machine data
 * serialized to XML. The constructor stores both values, builds the controls and then fills the
 * text box. One button copies that text to the clipboard and the other closes the form.
 */
namespace SelroRex.Client.Dialogs
{
    using SyteVia.API.Common.Serialization;
    using SyteVia.API.Types;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    internal class DebugDialog : Form
    {
        private MachineData _machineData;
        private string _machineToken;
        private IContainer components;
        private TextBox txtDebugInfo;
        private Button btnCopy;
        private Button btnClose;

        public DebugDialog(MachineData machineData, string machineToken)
        {
            this._machineData = machineData;
            this._machineToken = machineToken;
            // InitializeComponent must run before BuildDebugInfo, because txtDebugInfo is null
            // until it is created there.
            this.InitializeComponent();
            this.BuildDebugInfo();
        }

        private void BuildDebugInfo()
        {
            this.txtDebugInfo.Text = "Machine Token: " + this._machineToken.ToString() + "\r\n";
            // The XML is appended straight after the label, with no line break between them.
            this.txtDebugInfo.Text = this.txtDebugInfo.Text + "Unformatted Post Data:" + this._machineData.ToXML();
        }

        private void btnCopy_Click(object sender, EventArgs e)
        {
            // This copies the text box's current contents as plain text, which is the token line
            // followed by the XML.
            Clipboard.SetText(this.txtDebugInfo.Text, TextDataFormat.Text);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.txtDebugInfo = new TextBox();
            this.btnCopy = new Button();
            this.btnClose = new Button();
            base.SuspendLayout();
            this.txtDebugInfo.Location = new Point(0x20, 0x20);
            this.txtDebugInfo.Multiline = true;
            this.txtDebugInfo.Name = "txtDebugInfo";
            this.txtDebugInfo.ReadOnly = true;
            this.txtDebugInfo.ScrollBars = ScrollBars.Both;
            this.txtDebugInfo.Size = new Size(0x3ec, 0x20c);
            this.txtDebugInfo.TabIndex = 5;
            this.btnCopy.Location = new Point(0x2c0, 0x23c);
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.Size = new Size(0xa3, 0x17);
            this.btnCopy.TabIndex = 1;
            this.btnCopy.Text = "Copy Data To Clipboard";
            this.btnCopy.UseVisualStyleBackColor = true;
            this.btnCopy.Click += new EventHandler(this.btnCopy_Click);
            this.btnClose.Location = new Point(0x36c, 0x23c);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(0xa3, 0x17);
            this.btnClose.TabIndex = 10;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x454, 620);
            base.Controls.Add(this.btnClose);
            base.Controls.Add(this.btnCopy);
            base.Controls.Add(this.txtDebugInfo);
            base.Name = "DebugDialog";
            this.Text = "DebugDialog";
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
