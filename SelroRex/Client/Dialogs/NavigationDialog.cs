using SyteVia.Common.Client;

namespace SelroRex.Client.Dialogs
{
	/// <summary>
	/// Shown when the machine was not recognized: the user scans it as it is (OK), chooses it in the settings (Yes),
	/// goes on without a scan (Cancel) or exits (Abort).
	/// </summary>
	internal partial class NavigationDialog : SessionDialog
	{
		#region Constructors

		public NavigationDialog(ClientWizardController controller) : base(controller)
		{
			InitializeComponent();

			ComputerInfo computer = controller.GetComputer();
			// Fills the {0} and {1} placeholders in the designer text; InitializeComponent must
			// run first because it creates messageLabel.
			messageLabel.Text = string.Format(messageLabel.Text, computer.Manufacturer, computer.Model);
		}

		#endregion
	}
}
