/*
 * Drives the registration dialog, the share-links dialog and the login redirect parser through
 * real forms against the fixture's secure service. NewController builds a TestController whose
 * internet check has already passed and whose start up checks are skipped. Register fills in an
 * account, clicks the activate button and collects the message boxes that appear, closing each one
 * so the click can return.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using SelroRex.Client;
using SelroRex.Client.Controls;
using SelroRex.Client.Dialogs;
using SelroRex.Configuration;
using SyteVia.Common.Windows.UI.Controls;
using Xunit;
using static SelroRex.Tests.FormsHelper;

namespace SelroRex.Tests
{
    /// <summary>
    /// Registration (RegistrationDialog + ActivationControl against the secure service stand-in), the Like Us links and
    /// the Facebook login redirect (opens forms: run under xvfb-run).
    /// </summary>
    public class RegistrationTests : IClassFixture<StubServerFixture>
    {
        /// <summary>
        /// The distributor URL that the share links encode, and the origin of the redirect URIs in
        /// the last test.
        /// </summary>
        private const string Site = "http://www.selrorex.example/";

        private static ClientWizardController NewController()
        {
            return new TestController(new CALNELIOConfig("SelroRexTests", "Registration") { DistributorURL = Site, ProductName = "SelroRex" });
        }

        public RegistrationTests(StubServerFixture server)
        {
            // Points the secure service at the fixture so that sign-in calls reach its server.
            StubServerFixture.PointSecureService(server.Url);
        }

        /// <summary>Clicks Register with the account in the registration dialog; returns the message boxes shown.</summary>
        private static string Register(ClientWizardController controller, string email, string password)
        {
            using (var dialog = new RegistrationDialog(controller))
            {
                var control = Field<ActivationControl>(dialog, "activationControl");
                control.SetEmail(email);
                control.SetPassword(password);
                dialog.Show();
                // Message boxes are modal, so the timer in WhenFormsOpen closes them while
                // PerformClick waits; without it the click would not return.
                string messages = WhenFormsOpen(f => { if (f.GetType().Name == "MessageBoxForm") f.Close(); }, () => Field<Button>(control, "activateButton").PerformClick());
                dialog.Close();
                return messages;
            }
        }

        [Fact]
        public void KnownAccountSignsInButTheLicenceCheckRefusesTheKey()
        {
            var controller = NewController();
            // Sign-in succeeds but the licence check refuses the key, so no user token is kept and
            // the computer's token stays empty.
            Assert.Equal("Registration Key Error: The registration key has not been activated.\n", Register(controller, "jane.doe@example.com", "Secret#1"));
            Assert.Equal("The registration key has not been activated.", controller.GetRegistrationErrorMessage());
            Assert.False(controller.HasUserToken());
            Assert.Equal("", controller.GetComputer().UserToken);
        }

        [Fact]
        public void WrongOrMissingPasswordIsNotSignedIn()
        {
            var controller = NewController();
            // A blank password gets the prompt message, while a password that differs only in case
            // gets the authentication error.
            Assert.Equal("SelroRex: Please enter an email address and password to register.\n", Register(controller, "jane.doe@example.com", " "));
            Assert.Equal("Authentication Error: There is a problem authenticating your account email/password.\n", Register(controller, "jane.doe@example.com", "secret#1"));
            Assert.False(controller.HasUserToken());
        }

        [Fact]
        public void LikeUsLinksGoToTheBrowserAndCloseClosesTheDialog()
        {
            // a recording xdg-open (the desktop's browser opener) first on the PATH
            string bin = Path.Combine(Path.GetTempPath(), "opener-" + Guid.NewGuid().ToString("N"));
            string log = Path.Combine(bin, "opened.txt");
            Directory.CreateDirectory(bin);
            File.WriteAllText(Path.Combine(bin, "xdg-open"), "#!/bin/sh\necho \"$1\" >> \"" + log + "\"\n");
            Process.Start("chmod", "+x \"" + Path.Combine(bin, "xdg-open") + "\"").WaitForExit();
            string path = Environment.GetEnvironmentVariable("PATH");
            // The previous PATH is restored in finally, so later tests run with the usual value.
            Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
            try
            {
                using (var dialog = new LikeUsDialog(NewController()))
                {
                    dialog.Shown += (s, e) =>
                    {
                        // Seven buttons are clicked but six URLs are expected: the close button
                        // opens nothing and closes the dialog, which gives Cancel.
                        foreach (var name in new[] { "cnetButton", "twitterTweetButton", "facebookShareButton", "imageButton4", "imageButton5", "imageButton6", "closeButton" })
                            Field<ImageButton>(dialog, name).PerformClick();
                    };
                    Assert.Equal(DialogResult.Cancel, dialog.ShowDialog());
                }
                // Polls up to 50 times at 100 ms, about five seconds, until six lines have been
                // logged.
                for (int i = 0; i < 50 && (!File.Exists(log) || File.ReadAllLines(log).Length < 6); i++)
                    Thread.Sleep(100); // the opener runs apart from the client
                // Both lists are sorted because the launches run as separate processes and may
                // append in any order.
                Assert.Equal(new[]
                {
                    "http://download.cnet.com/SelroRex/3000-18512_4-75548155.html#rateit",
                    "http://twitter.com/share?url=http%3A%2F%2Fwww.selrorex.example%2F",
                    "http://www.facebook.com/sharer/sharer.php?u=http%3A%2F%2Fwww.selrorex.example%2F",
                    "http://www.facebook.com/selrorex",
                    "http://www.twitter.com/SelroRex",
                    "https://secure.selrorex.example/secure/userLogin.aspx?action=create",
                }.OrderBy(l => l), File.Exists(log) ? File.ReadAllLines(log).OrderBy(l => l) : Enumerable.Empty<string>());
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
                Directory.Delete(bin, true);
            }
        }

        [Fact]
        public void FacebookLoginRedirectGivesTheAccessTokenOrTheError()
        {
            using (var dialog = new FacebookLoginDialog(NewController()))
            {
                // A redirect with neither a token nor an error leaves the result null.
                dialog.CheckRedirect(new Uri(Site + "?client_id=1&redirect_uri=x"));
                Assert.Null(dialog.FacebookOAuthResult);

                // The token is read from the URI fragment, and a success sets DialogResult to Yes.
                dialog.CheckRedirect(new Uri(Site + "#access_token=EAAJ7fb0jane0token&expires_in=0"));
                Assert.True(dialog.FacebookOAuthResult.IsSuccess);
                Assert.Equal("EAAJ7fb0jane0token", dialog.FacebookOAuthResult.AccessToken);
                Assert.Equal(DialogResult.Yes, dialog.DialogResult);

                // An error in the query gives a failed result and DialogResult No, replacing the
                // earlier success.
                dialog.CheckRedirect(new Uri(Site + "?error=access_denied&error_description=The%20email%20or%20password%20is%20wrong."));
                Assert.False(dialog.FacebookOAuthResult.IsSuccess);
                Assert.Equal(DialogResult.No, dialog.DialogResult);
            }
        }
    }
}
