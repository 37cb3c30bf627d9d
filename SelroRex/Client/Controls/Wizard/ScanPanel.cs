/*
 * Runs a device scan when the wizard panel is shown, reports progress on the panel, and then moves
 * the wizard forward or back. PanelShown resets the labels and the cancel flag, then starts a
 * background thread running StartScan. StartScan builds a fresh Scanner through NewScan, wires its
 * events, and calls StartAsync. The Scanner's events arrive off the UI thread, and each handler
 * re-enters through Invoke. _mutex and _isScanCanceled are shared by StartScan, the handlers and
 * btnStop_Click, so a Stop click wins over a late completion or cancel event.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using SelroRex.Client.Dialogs;
using SelroRex.Client.Scan;
using SyteVia.Common;

namespace SelroRex.Client.Controls.Wizard
{
    internal partial class ScanPanel : WizardPanelBase
    {
        public const string ScanTag = "scan";

        /// <summary>
        /// Leaves the child controls uncreated; only the host-taking constructor builds them
        /// through InitializeComponent.
        /// </summary>
        public ScanPanel()
        {
        }

        public ScanPanel(ClientWizardController host, string name, string previousName, string nextName, bool numbered)
            : base(host, name, previousName, nextName, numbered)
        {
            InitializeComponent();
        }

        #region Overriden
        public override void PanelShown()
        {
            try
            {
                base.PanelShown();

                // Marquee style needs visual styles, so without themes the bar uses Blocks and is
                // advanced manually in _scanner_ItemFound.
                if (OSFeature.Feature.IsPresent(OSFeature.Themes))
				{
                    pbScanner.Style = ProgressBarStyle.Marquee;
				}
				else
				{
                    pbScanner.Style = ProgressBarStyle.Blocks;
				}

				//Finally, initialize...
				lblStatusLabel.Text = "Initializing";
				lblItemCount.Text = "";
				lblItemName.Text = "";
				pbScanner.Value = 0;
				// Clearing the flag from an earlier Stop lets StartScan and the event handlers run
				// again on this showing.
				_isScanCanceled = false;

				// The scan runs off the UI thread so the panel stays responsive.
				var thread = new Thread(StartScan);
				thread.Start();
            }
            catch (Exception ex)
            {
                //Store the exception for troubleshooting
                ExceptionUtility.HandleException(ex, "Client");
            }
        }

        public override void PanelHidden()
        {
            base.PanelHidden();
        }
        #endregion

        #region "Private methods"
        private void StartScan()
        {
            // Records how far StartScan got and is attached to the exception's Data; a failure
            // inside NewScan reports "2".
            var step = 0;
            // Holding the lock means a Stop click cannot slip in between the cancel check and
            // StartAsync.
            lock (_mutex)
            {
                try
                {
                    if (_isScanCanceled)
                        return;

                    // Progress stays disabled until _scanner_ScanComplete or _scanner_Cancel
                    // enables it again.
                    if (Dialog() != null)
                    {
                        step = 1;
                        Dialog().EnableProgress(false);
                    }

                    step = 2;
                    NewScan();

                    step = 3;
                    TestScanner();

                    // Returns while scanning continues; outcomes arrive through the handlers wired
                    // in NewScan.
                    Scanner.StartAsync();
                }
                catch (Exception ex)
                {
					ex.Data.Add("StartScanStep", step.ToString());
                    //Store the exception for troubleshooting
                    ExceptionUtility.HandleException(ex, "Client");
                }
            }
        }

        private void TestScanner()
        {
            if (Scanner == null)
            {
                throw new ApplicationException("Scanner object is set to null reference");
            }
        }

        private void NewScan()
        {
            // RemoveHandlers leaves Scanner null whenever it had one, so each scan builds a new
            // Scanner.
            RemoveHandlers();

            if (Scanner != null)
            {
                return;
            }

            Scanner = new Scanner(Host());

            try
			{
                // If the configured delay can't be read or applied, the error is swallowed and the
                // scan still proceeds.
                Scanner.SetScanDelay(Host().GetConfig().ScanDelay);
			}
			catch
			{ }

            // Handlers are attached before StartAsync so no early event is missed.
            AddHandlers();
            Scanner.SetScanItems(Scanner.ScanItems.Devices);
		}

        private void AddHandlers()
        {
            Scanner.ScanComplete += _scanner_ScanComplete;
            Scanner.ScanCanceled += _scanner_Cancel;
            Scanner.ItemFound += _scanner_ItemFound;
            Scanner.ScanError += _scanner_ScanError;
            Scanner.ViewLog += _scanner_ViewLog;
        }

        private void RemoveHandlers()
        {
            if (Scanner == null)
            {
                return;
            }

            // Each unsubscription has its own try so one failure does not stop the rest.
            try
            {
                Scanner.ScanComplete -= _scanner_ScanComplete;
            }
            catch
            { }
            try
            {
                Scanner.ScanCanceled -= _scanner_Cancel;
            }
            catch
            { }
            try
            {
                Scanner.ItemFound -= _scanner_ItemFound;
            }
            catch
            { }
            try
            {
                Scanner.ScanError -= _scanner_ScanError;
            }
            catch
            { }
            try
            {
                Scanner.ViewLog -= _scanner_ViewLog;
            }
            catch
            { }

            // Clearing the field is what makes NewScan create a new Scanner next time.
            Scanner = null;
        }

        private void _scanner_ScanComplete(object sender, ScanResult e)
        {
            // Re-enters this method on the UI thread and returns; the rest only runs there.
            if (InvokeRequired)
            {
                Invoke(new Scanner.ScanCallback(_scanner_ScanComplete), sender, e);
                return;
            }

            if (Dialog() != null)
            {
                Dialog().EnableProgress(true);
            }

            // Cheap early exit, then a recheck under the lock, because Stop may set the flag while
            // this waits for the lock.
            if (_isScanCanceled)
            {
                return;
            }

            lock (_mutex)
            {
                if (_isScanCanceled)
                {
                    return;
                }

                RemoveHandlers();

                // The results are handed to the host before the "results" panel is shown.
                Host().SetMachine(e.Results);

                try
                {
                    Host().NavigateTo("results");
                }
                catch (Exception ex)
                {
                    //Store the exception for troubleshooting
                    ExceptionUtility.HandleException(ex, "Client");
                }
            }
        }

        private void _scanner_Cancel(object sender, ScanResult e)
        {
            if (InvokeRequired)
            {
                Invoke(new Scanner.ScanCallback(_scanner_Cancel), sender, e);
                return;
            }

            if (Dialog() != null)
            {
                Dialog().EnableProgress(true);
            }

            if (_isScanCanceled)
            {
                return;
            }

            lock (_mutex)
            {
                if (_isScanCanceled)
                {
                    return;
                }

                RemoveHandlers();
                Host().NavigateHistoryBack();
            }
        }

        private void _scanner_ScanError(object sender, ScanResult e)
        {
            // Checked before Invoke so events after Stop are dropped without marshaling.
            if (_isScanCanceled)
            {
                return;
            }

            if (InvokeRequired)
            {
                Invoke(new Scanner.ScanCallback(_scanner_ScanError), sender, e);
                return;
            }

            // The message comes from the sending Scanner, not from the ScanResult argument.
            lblStatusLabel.Text = ((Scanner)sender).StatusMessage.ToString();
            lblStatusLabel.Refresh();
        }

        private void _scanner_ItemFound(object sender, ScanResult e)
        {
            if (_isScanCanceled)
            {
                return;
            }

            if (InvokeRequired)
            {
                Invoke(new Scanner.ScanCallback(_scanner_ItemFound), sender, e);
                return;
            }

            lock (_mutex)
            {
                if (_isScanCanceled)
                {
                    return;
                }

                lblItemName.Text = ((Scanner)sender).ItemName;
                lblItemName.Refresh();

                lblItemCount.Text = ((Scanner)sender).ItemCount.ToString();
                lblItemCount.Refresh();

                // A marquee bar animates on its own; only Blocks mode is stepped per item.
                if (pbScanner.Style == ProgressBarStyle.Marquee)
                {
                    return;
                }

                pbScanner.PerformStep();

                //Reset the progress bar if we need to...
                if (pbScanner.Value >= pbScanner.Maximum)
                {
                    // The bar wraps instead of stopping full; with the designer leaving
                    // ProgressBar defaults (Maximum 100, Step 10), it resets after every tenth
                    // item.
                    pbScanner.Value = 0;
                }
            }
        }

		private void _scanner_ViewLog(object sender, ScanResult e)
		{
		    if (InvokeRequired)
		    {
		        Invoke(new Scanner.ScanCallback(_scanner_ViewLog), sender, e);
		        return;
		    }

		    // Shown modeless, with the scan results and the machine token.
		    var frmDebug = new DebugDialog(e.Results, Host().GetComputer().MachineToken);
		    frmDebug.Show();
		}

		#endregion

		private void btnStop_Click(object sender, EventArgs e)
		{
			// The flag is set and the handlers are removed under the lock, so a handler blocked on
			// it sees the cancel and returns.
			lock (_mutex)
			{
				_isScanCanceled = true;
				if (Scanner != null)
				{
					Scanner.Cancel();
				}

				RemoveHandlers();
			}

			//Just back up without any scan results...
			Host().NavigateHistoryBack();
		}
	}
}
