/*
 * Exercises the wizard framework through a controller holding four test panels that record their
 * callbacks in a shared log. The tests cover starting the wizard and navigating by name, including
 * the order of callbacks. They also cover walking history back, a panel refusing to be left, and
 * the rejection of an unknown panel name. A separate test checks that an ImageButton set as a
 * form's accept button closes a modal dialog with its DialogResult.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SyteVia.Common.Windows.UI.Controls;
using SyteVia.Common.Windows.UI.Wizard;
using Xunit;

namespace SelroRex.Tests
{
    /// <summary>The navigation rules of the wizard framework (opens a form: run under xvfb-run).</summary>
    public class WizardTests
    {
        /// <summary>
        /// Every panel and the NavigatedToPanel handler append to the same log, so a test can
        /// assert the exact interleaving of panel callbacks and controller events.
        /// </summary>
        private static WizardController CreateWizard(List<string> log)
        {
            var controller = new WizardController();
            controller.SetDialog(new WizardDialog(controller));
            controller.AddPanel(new TestPanel("settings", null, null, log));
            controller.AddPanel(new TestPanel("welcome", null, "scan", log));
            controller.AddPanel(new TestPanel("scan", "welcome", "results", log));
            controller.AddPanel(new TestPanel("results", "scan", null, log));
            controller.NavigatedToPanel += (s, e) => log.Add("event " + e.WizardPanel.NavigateName);
            return controller;
        }

        [Fact]
        public void StartsAtTheHeadOfThePanelSequenceAndNavigatesByName()
        {
            var log = new List<string>();
            using (var wizard = CreateWizard(log))
            {
                // The wizard starts on welcome rather than settings, which was added first but
                // names no neighbouring panel.
                wizard.StartWizard();
                Assert.True(wizard.IsNavigatedTo("welcome"));
                Assert.False(wizard.IsWizardDialogShown);   // the message loop shows it
                wizard.WizardForm.Show();
                Assert.True(wizard.IsWizardDialogShown);

                wizard.NavigateTo("settings", typeof(string));

                var active = (TestPanel)wizard.ActivePanel;
                Assert.Equal("settings", active.NavigateName);
                Assert.Equal(typeof(string), active.Arguments);
                Assert.Same(active, Assert.Single(wizard.WizardDialog.UserInterfaceContainerControl.Controls.Cast<Control>()));
                // Before welcome is hidden, it is asked whether it may leave, and each panel's
                // shown entry comes before its event.
                Assert.Equal(new[] { "shown welcome", "event welcome", "leave? Navigate", "hidden welcome", "shown settings", "event settings" }, log);
            }
        }

        [Fact]
        public void HistoryBackReturnsThroughThePanelsShownUnlessThePanelRefuses()
        {
            var log = new List<string>();
            using (var wizard = CreateWizard(log))
            {
                wizard.NavigateTo("welcome");
                wizard.NavigateTo("scan");
                wizard.NavigateTo("results");

                ((TestPanel)wizard.ActivePanel).MayLeave = false;
                // With MayLeave false the active panel refuses, so history back leaves results in
                // place.
                wizard.NavigateHistoryBack();
                Assert.True(wizard.IsNavigatedTo("results"));

                ((TestPanel)wizard.ActivePanel).MayLeave = true;
                wizard.NavigateHistoryBack();
                Assert.True(wizard.IsNavigatedTo("scan"));
                wizard.NavigateHistoryBack();
                Assert.True(wizard.IsNavigatedTo("welcome"));
                // Welcome is the oldest entry in history, so going back again stays there.
                wizard.NavigateHistoryBack();
                Assert.True(wizard.IsNavigatedTo("welcome"));
            }
        }

        [Fact]
        public void ImageButtonAsAcceptButtonClosesTheDialogWithItsResult()
        {
            using (var dialog = new Form())
            {
                var button = new ImageButton { DialogResult = DialogResult.OK };
                dialog.Controls.Add(button);
                dialog.AcceptButton = button;
                // Close keeps ShowDialog from blocking if the click set no result, so the
                // assertion then fails instead of hanging.
                dialog.Shown += (s, e) => { dialog.AcceptButton.PerformClick(); if (dialog.DialogResult == DialogResult.None) dialog.Close(); };
                Assert.Equal(DialogResult.OK, dialog.ShowDialog());
            }
        }

        [Fact]
        public void AnUnknownPanelNameIsRefused()
        {
            using (var wizard = CreateWizard(new List<string>()))
            {
                wizard.NavigateTo("scan");
                Assert.Throws<ArgumentException>(() => wizard.NavigateTo("nowhere"));
                // The refused navigation leaves scan active.
                Assert.True(wizard.IsNavigatedTo("scan"));
            }
        }
    }
}
