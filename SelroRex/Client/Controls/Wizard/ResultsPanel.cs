/*
 * Shows the scan results and downloads the newer driver for the device the user picks. PanelShown
 * fills the list through ShowResults. A selection in the list stores the device in _selectedDevice
 * and enables Download only when an update exists. The click runs DownloadDriver, which returns
 * null on success or a message that is shown as a warning.
 */
using System;
using System.Windows.Forms;
using SelroRex.Client.Controls.ResultListBox;
using SyteVia.API.Types;
using SyteVia.Common;
using SyteVia.DownloadManager.Library;

namespace SelroRex.Client.Controls.Wizard
{
    /// <summary>
    /// The results panel: the scanned devices grouped by class, out-of-date drivers marked; downloads the newer
    /// driver of the device picked through the download manager.
    /// </summary>
    internal partial class ResultsPanel : WizardPanelBase
    {
        /// <summary>
        /// Returned by DownloadDriver when the service refuses the download count.
        /// </summary>
        public const string DownloadCountRefusedMessage = "This computer has reached its limit of driver downloads.";
        public const string NoDownloadMessage = "No download is available for this driver.";

        private Device _selectedDevice;

        /// <summary>
        /// Builds no controls; only the other constructor calls InitializeComponent.
        /// </summary>
        public ResultsPanel()
        {
        }

        public ResultsPanel(ClientWizardController host, string name, string previousName, string nextName, bool numbered)
            : base(host, name, previousName, nextName, numbered)
        {
            InitializeComponent();
        }

        #region Overriden
        public override void PanelShown()
        {
            base.PanelShown();
            try
            {
                // A failure while filling the results is logged and swallowed, so the panel still
                // shows.
                ShowResults();
            }
            catch (Exception ex)
            {
                //Store the exception for troubleshooting
                ExceptionUtility.HandleException(ex, "Client");
            }
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Downloads the newer driver of a device: checks the machine's download count with the SelroRex service,
        /// gets the driver's file record, adds it to the download manager list, starts the download manager and
        /// records the download.
        /// </summary>
        /// <returns>null when the download was handed over, else the message to show.</returns>
        public string DownloadDriver(Device device)
        {
            // These reads are outside the try, so an exception here reaches the caller instead of
            // becoming a returned message.
            var driverGuid = device.DriverUpdateValues.DriverGuid;
            var computer = Host().GetComputer();
            try
            {
                var service = Host().GetForFreeService();
                // The steps run in order: count check, file record, queue, start, then record the
                // download. The download is recorded only after the manager has started.
                if (!service.ValidateDownloadCount(Host().ApiKey, computer.UserToken, computer.MachineToken, driverGuid))
                {
                    return DownloadCountRefusedMessage;
                }

                var file = service.GetDriverFileDownload(Host().ApiKey, computer.UserToken, computer.MachineToken, driverGuid);
                if (file == null)
                {
                    return NoDownloadMessage;
                }

                var download = new FileDownloadEx(file);
                download.DriverGuid = driverGuid;
                DmHelper.AddDownloadManagerFile(download);
                DmHelper.StartDownloadManager(driverGuid);
                service.MarkDownloadComplete(Host().ApiKey, computer.UserToken, computer.MachineToken, driverGuid);
                return null;
            }
            catch (Exception ex)
            {
                //Store the exception for troubleshooting
                ExceptionUtility.HandleException(ex, "Client");
                // The exception text becomes the message the caller shows.
                return ex.Message;
            }
        }
        #endregion

        #region Private methods
        private void ShowResults()
        {
            var machine = Host().GetMachine();
            var devices = DeviceListBuilder.BuildDictionary(machine == null ? null : machine.Devices);
            var outOfDate = 0;
            // Example: 12 devices, 3 of them out of date, give "12 devices scanned, 3 out-of-date
            // driver(s) found."
            foreach (var device in devices.Devices)
            {
                if (device.IsDriverOutOfDate)
                {
                    outOfDate++;
                }
            }

            DeviceListBuilder.PopulateList(resultList, devices);
            // Cleared after the list is refilled, so a device chosen before this refresh cannot be
            // downloaded until the user selects again.
            _selectedDevice = null;
            btnDownload.Enabled = false;
            lblSummary.Text = string.Format("{0} devices scanned, {1} out-of-date driver(s) found.", devices.Devices.Length, outOfDate);
            lblStatus.Text = outOfDate == 0 ? "All drivers are up to date." : "Select a device marked in red, then click Download.";
        }

        private void resultList_DeviceSelected(object sender, DeviceFlagEventArgs e)
        {
            _selectedDevice = e.Device;
            // A header row sends a null device and no update, which disables the button.
            btnDownload.Enabled = e.HasUpdate;
        }

        private void btnDownload_Click(object sender, EventArgs e)
        {
            // Checked again here because the button state alone is not relied on.
            if (_selectedDevice == null || !_selectedDevice.IsDriverOutOfDate)
            {
                return;
            }

            string message;
            Cursor = Cursors.WaitCursor;
            try
            {
                message = DownloadDriver(_selectedDevice);
            }
            finally
            {
                // The finally restores the cursor even when DownloadDriver throws.
                Cursor = Cursors.Default;
            }

            if (message != null)
            {
                // On failure the status label keeps its previous text.
                MessageBox.Show(this, message, Host().GetProductName(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            lblStatus.Text = "The download of " + _selectedDevice.DriverUpdateValues.Description + " was handed to the download manager.";
        }
        #endregion
    }
}
