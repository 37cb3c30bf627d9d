using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SelroRex.Client;
using SelroRex.Configuration;
using SyteVia.Common.Windows.UI.Wizard;

namespace SelroRex.Tests
{
    /// <summary>What the tests that open the client's forms share (run them under xvfb-run).</summary>
    internal static class FormsHelper
    {
        /// <summary>A private field of a form or control.</summary>
        internal static T Field<T>(object owner, string name)
        {
            // GetField returns null for a missing name, so a wrong name fails with a
            // NullReferenceException.
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>Runs <paramref name="run"/>, doing <paramref name="onForm"/> to each dialog it opens; returns the message boxes shown ("caption: text" lines, Mono's MessageBoxForm).</summary>
        internal static string WhenFormsOpen(Action<Form> onForm, Action run)
        {
            string messages = "";
            // A forms timer ticks on the UI thread only while messages are pumped, such as by a
            // modal dialog that run opens.
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                // ToList copies the open forms, because onForm may close one and change the
                // collection during the loop.
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible && !(f is WizardDialog)).ToList())
                {
                    // Only Mono's message box form has this field; other forms add no line.
                    FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    messages += text == null ? "" : form.Text + ": " + text.GetValue(form) + "\n";
                    onForm(form);
                }
            };
            timer.Start();
            // Disposing the timer even when run throws stops it ticking into later tests.
            try { run(); } finally { timer.Dispose(); }
            return messages;
        }
    }

    /// <summary>A client controller whose internet check passed, without the start up checks (update poll).</summary>
    internal class TestController : ClientWizardController
    {
        public TestController(CALNELIOConfig config) : base(config)
        {
            ValidateInternetConnection(true);
        }

        /// <summary>
        /// Returning true skips the start up checks.
        /// </summary>
        protected override bool RunStartupChecks() { return true; }
    }

    /// <summary>A wizard panel that records what the controller did to it.</summary>
    internal class TestPanel : UserControl, IWizardPanel
    {
        public TestPanel(string name, string previous, string next, List<string> log)
        {
            NavigateName = name; PreviousName = previous; NextName = next; Log = log;
        }

        public string NavigateName { get; }
        public string PreviousName { get; }
        public string NextName { get; }
        public object Arguments { get; set; }
        /// <summary>
        /// Set to false to make QueryNavigateFrom refuse to leave the panel.
        /// </summary>
        public bool MayLeave = true;
        private List<string> Log { get; }
        public void PanelShown() { Log.Add("shown " + NavigateName); }
        public void PanelHidden() { Log.Add("hidden " + NavigateName); }
        public bool QueryNavigateFrom(NavigateFromReasons reason) { Log.Add("leave? " + reason); return MayLeave; }
    }
}
