using System;
using System.Windows.Forms;
using SelroRex.Client.Scan;
using SyteVia.Common;

namespace SelroRex.Client.Controls.Wizard
{
    /// <summary>
    /// The welcome panel: this machine as the client knows it, and the way to start a scan.
    /// </summary>
    internal partial class SystemInfoPanel : WizardPanelBase
    {
        /// <summary>
        /// Leaves every field unset, so Host() returns null on a panel made this way.
        /// </summary>
        public SystemInfoPanel()
        {
        }

        public SystemInfoPanel(ClientWizardController host, string name, string previousName, string nextName, bool numbered)
            : base(host, name, previousName, nextName, numbered)
        {
            InitializeComponent();
        }

        #region Overriden
        public override void PanelShown()
        {
            base.PanelShown();
            // Refreshed on every show, so the labels follow the user settings as they stand each
            // time the panel appears.
            RefreshSystemInfo();
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Shows the manufacturer, model and product line (user settings, else machine heuristics, else the computer's
        /// own) and the operating system.
        /// </summary>
        public void RefreshSystemInfo()
        {
            // A failure is logged and not rethrown; any label not yet assigned keeps its previous
            // text.
            try
            {
                var machine = Scanner.CreateMachine(Host());
                var settings = Host().GetUserSettings();
                var productLine = settings.Family;
                // The user's own Family wins; the heuristics only fill an empty one, and each
                // level is null-checked first.
                if (string.IsNullOrEmpty(productLine) && settings.MachineHeuristics != null && settings.MachineHeuristics.ProductLineData != null)
                {
                    productLine = settings.MachineHeuristics.ProductLineData.Value;
                }

                lblManufacturer.Text = Show(machine.Manufacturer);
                lblModel.Text = Show(machine.Model);
                lblProductLine.Text = Show(productLine);
                lblOperatingSystem.Text = Show(OSUtility.GetFriendlyOSName());
            }
            catch (Exception ex)
            {
                //Store the exception for troubleshooting
                ExceptionUtility.HandleException(ex, "Client");
            }
        }
        #endregion

        #region Private methods
        private static string Show(string value)
        {
            // Null and empty both show as "Unknown".
            return string.IsNullOrEmpty(value) ? "Unknown" : value;
        }

        private void btnScan_Click(object sender, EventArgs e)
        {
            Host().NavigateTo("scan");
        }
        #endregion
    }
}
