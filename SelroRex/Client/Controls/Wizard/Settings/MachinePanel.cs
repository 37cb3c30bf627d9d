using System;
using System.Windows.Forms;
using SelroRex.Library;
using SyteVia.API.Types;
using SyteVia.Common.Client;

namespace SelroRex.Client.Controls.Wizard.Settings
{
	/// <summary>
	/// "Change My Machine": the user picks the machine's manufacturer, product line and model from the lists of the
	/// manufacturer service; on save they become the user's machine and its heuristics are fetched again.
	/// </summary>
	internal partial class MachinePanel : SettingsPanel
	{
		#region ...Constructors...

		public MachinePanel(Wizard.SettingsPanel owner) :
			base(owner)
		{
			InitializeComponent();
		}

		#endregion

		#region ...Properties...

		/// <summary>
		/// Gets whether a model is chosen.
		/// </summary>
		public override bool AllSettingsEntered
		{
			get { return modelComboBox.SelectedItem != null; }
		}

		#endregion

		#region ...Methods...

		/// <summary>
		/// Fills the lists from the manufacturer service, the user's machine chosen (the one saved, else the one the
		/// machine heuristics found).
		/// </summary>
		public void RefreshMachines()
		{
			LoadValues(delegate
			{
				// Selecting a manufacturer in Fill raises OnManufacturerChanged, which fills the
				// product lines. Choosing a product line fills the models in the same way.
				Fill(manufacturerComboBox, Host().GetManufacturerService().GetManufacturers(), GetChosenName(GetUserSettings().Manufacturer, h => h.ManufacturerData));
			});
		}

		/// <summary>
		/// Makes the chosen model the user's machine and fetches its machine heuristics.
		/// </summary>
		public override bool ValidateSettings(CalnelioUserSettings userSettings)
		{
			// A chosen model implies a chosen product line and manufacturer, since each list is
			// filled only from the selection above it.
			if (AllSettingsEntered == false)
				return false;

			MachineHeuristicsData manufacturer = (MachineHeuristicsData)manufacturerComboBox.SelectedItem;
			MachineHeuristicsData model = (MachineHeuristicsData)modelComboBox.SelectedItem;
			ComputerInfo computer = Host().GetComputer();

			userSettings.Manufacturer = manufacturer.Value;
			userSettings.Family = ((MachineHeuristicsData)productLineComboBox.SelectedItem).Value;
			userSettings.Model = model.Value;
			userSettings.ModelID = model.Key;
			userSettings.HasModelID = true;
			// Heuristics are fetched again for the new manufacturer and model names, replacing the
			// saved ones.
			userSettings.MachineHeuristics = Host().GetManufacturerService().GetMachineHeuristics(Host().ApiKey, computer.UserToken, computer.MachineToken, manufacturer.Value, model.Value);

			return true;
		}

		#endregion

		#region ...Functions...

		private void OnManufacturerChanged(object sender, EventArgs e)
		{
			MachineHeuristicsData manufacturer = (MachineHeuristicsData)manufacturerComboBox.SelectedItem;

			// With no manufacturer chosen, the product-line list is left empty.
			Fill(productLineComboBox, manufacturer == null ? null : Host().GetManufacturerService().GetProductLines(manufacturer.Key), GetChosenName(GetUserSettings().Family, h => h.ProductLineData));
		}

		private void OnProductLineChanged(object sender, EventArgs e)
		{
			MachineHeuristicsData productLine = (MachineHeuristicsData)productLineComboBox.SelectedItem;

			Fill(modelComboBox, productLine == null ? null : Host().GetManufacturerService().GetModels(productLine.Key), GetChosenName(GetUserSettings().Model, h => h.ModelData));
		}

		/// <summary>
		/// The name saved in the user settings, else the one of the machine heuristics.
		/// </summary>
		private string GetChosenName(string saved, Func<MachineHeuristics, MachineHeuristicsData> heuristicsData)
		{
			MachineHeuristics heuristics = GetUserSettings().MachineHeuristics;

			// A saved name wins even if the list lacks it. The heuristics name is used only when
			// nothing is saved.
			if (string.IsNullOrEmpty(saved) && heuristics != null && heuristicsData(heuristics) != null)
				return heuristicsData(heuristics).Value;

			return saved;
		}

		/// <summary>
		/// Fills a list and selects the entry of the name given, if there is one.
		/// </summary>
		private static void Fill(ComboBox comboBox, MachineHeuristicsData[] entries, string name)
		{
			comboBox.BeginUpdate();
			comboBox.Items.Clear();

			if (entries != null)
				comboBox.Items.AddRange(entries);

			comboBox.EndUpdate();
			comboBox.SelectedIndex = -1;

			// Matching ignores case and the first match wins. With no match, or no entries,
			// nothing stays selected.
			foreach (MachineHeuristicsData entry in comboBox.Items)
			{
				if (string.Equals(entry.Value, name, StringComparison.OrdinalIgnoreCase))
				{
					comboBox.SelectedItem = entry;
					break;
				}
			}
		}

		#endregion
	}
}
