using System.Drawing;
using System.Windows.Forms;

namespace SelroRex.Client.Controls.Wizard.Settings
{
	partial class MachinePanel
	{
		private Label titleLabel;
		private Label manufacturerLabel;
		private ComboBox manufacturerComboBox;
		private Label productLineLabel;
		private ComboBox productLineComboBox;
		private Label modelLabel;
		private ComboBox modelComboBox;

		private void InitializeComponent()
		{
			titleLabel = new Label();
			manufacturerLabel = new Label();
			manufacturerComboBox = new ComboBox();
			productLineLabel = new Label();
			productLineComboBox = new ComboBox();
			modelLabel = new Label();
			modelComboBox = new ComboBox();
			SuspendLayout();
			//
			// titleLabel
			//
			titleLabel.AutoSize = true;
			titleLabel.Font = new Font("Arial", 15.75F);
			titleLabel.Location = new Point(21, 8);
			titleLabel.Name = "titleLabel";
			titleLabel.Text = "Change My Machine";
			//
			// manufacturerLabel
			//
			manufacturerLabel.Font = new Font("Arial", 9.75F);
			manufacturerLabel.Location = new Point(24, 48);
			manufacturerLabel.Name = "manufacturerLabel";
			manufacturerLabel.Size = new Size(120, 20);
			manufacturerLabel.Text = "Manufacturer:";
			//
			// manufacturerComboBox
			//
			manufacturerComboBox.DisplayMember = "Value";
			manufacturerComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			manufacturerComboBox.Font = new Font("Arial", 9.75F);
			manufacturerComboBox.Location = new Point(150, 45);
			manufacturerComboBox.Name = "manufacturerComboBox";
			manufacturerComboBox.Size = new Size(320, 24);
			manufacturerComboBox.TabIndex = 0;
			manufacturerComboBox.SelectedIndexChanged += OnManufacturerChanged;
			//
			// productLineLabel
			//
			productLineLabel.Font = new Font("Arial", 9.75F);
			productLineLabel.Location = new Point(24, 80);
			productLineLabel.Name = "productLineLabel";
			productLineLabel.Size = new Size(120, 20);
			productLineLabel.Text = "Product line:";
			//
			// productLineComboBox
			//
			productLineComboBox.DisplayMember = "Value";
			productLineComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			productLineComboBox.Font = new Font("Arial", 9.75F);
			productLineComboBox.Location = new Point(150, 77);
			productLineComboBox.Name = "productLineComboBox";
			productLineComboBox.Size = new Size(320, 24);
			productLineComboBox.TabIndex = 1;
			productLineComboBox.SelectedIndexChanged += OnProductLineChanged;
			//
			// modelLabel
			//
			modelLabel.Font = new Font("Arial", 9.75F);
			modelLabel.Location = new Point(24, 112);
			modelLabel.Name = "modelLabel";
			modelLabel.Size = new Size(120, 20);
			modelLabel.Text = "Model:";
			//
			// modelComboBox
			//
			modelComboBox.DisplayMember = "Value";
			modelComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			modelComboBox.Font = new Font("Arial", 9.75F);
			modelComboBox.Location = new Point(150, 109);
			modelComboBox.Name = "modelComboBox";
			modelComboBox.Size = new Size(320, 24);
			modelComboBox.TabIndex = 2;
			//
			// MachinePanel
			//
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			BackColor = SystemColors.Window;
			Controls.Add(titleLabel);
			Controls.Add(manufacturerLabel);
			Controls.Add(manufacturerComboBox);
			Controls.Add(productLineLabel);
			Controls.Add(productLineComboBox);
			Controls.Add(modelLabel);
			Controls.Add(modelComboBox);
			Name = "MachinePanel";
			Size = new Size(715, 337);
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
