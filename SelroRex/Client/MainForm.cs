/*
 * Provides the borderless main window of the client wizard. The controller shows each panel inside
 * contentPanel, and the toolbar buttons send the controller to the "welcome", "settings" and
 * "scan" panels. After every navigation the form hooks mouse handlers onto all non-button
 * controls. Those handlers convert each event to form client coordinates and feed the
 * DragDropHandler, whose Dragging event moves the whole window. Each navigation also resizes the
 * content and inner panels from the new panel's CanMoveNext and CanMoveBack flags. The
 * enable-state methods and the balloon tip marshal themselves to the UI thread, so they may be
 * called from any thread.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using SyteVia.Common;
using SyteVia.Common.Windows;
using SyteVia.Common.Windows.SystemLayer;
using SyteVia.Common.Windows.UI.Controls;
using SyteVia.Common.Windows.UI.Wizard;
using SelroRex.Services.Events;
using SelroRex.Client.Controls.Wizard;
using SelroRex.Client.Controls.Wizard.Settings;
using SettingsPanel = SelroRex.Client.Controls.Wizard.SettingsPanel;
using SelroRex.Client.Dialogs;

namespace SelroRex.Client
{
    /// <summary>
    /// Layout code below mixes positions from the designer layout, such as innerPanel at (12,12),
    /// advertiser1 at (12,362) with height 128, and the logo at (538,9) with height 90, so the
    /// worked numbers use those values.
    /// </summary>
    internal class MainForm : SyteVia.Common.Windows.UI.Wizard.WizardDialog
    {
        #region class private members
        #region wndproc messages
        /// <summary>
        /// Win32 WM_SETREDRAW message id; a wParam of RedrawOff stops the window from repainting
        /// and RedrawOn lets it repaint again.
        /// </summary>
        private const int WmSetRedraw = 0xB;
        private const int RedrawOn = 1;
        private const int RedrawOff = 0;
        #endregion

        private DragDropHandler dragDropHandler;
        /// <summary>
        /// Set only by LoadAdvertisement, and read by LayoutAdvertiser to decide whether the banner
        /// may be shown.
        /// </summary>
        private bool advertisementLoaded;
        private bool? unusedState;
        /// <summary>
        /// Guards against subscribing the same mouse handlers twice, because navigation events can
        /// attach again before a detach.
        /// </summary>
        private bool mouseEventsAttached;
        /// <summary>
        /// Nesting depth of SuspendDrawing calls; only the outermost suspend and the matching last
        /// resume send WM_SETREDRAW.
        /// </summary>
        private int redrawSuspendCount;
        /// <summary>
        /// Null until the first LayoutContentPanel call, which stores the designer top of
        /// contentPanel so later calls can restore it.
        /// </summary>
        private int? contentPanelTop = null;
        private int? contentPanelOffset = null;

        private System.ComponentModel.IContainer components;
        private SyteVia.Common.Windows.UI.Controls.CustomPanel mainPanel;
        private SyteVia.Common.Windows.UI.Controls.ImageButton homeButton;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.PictureBox logoPictureBox;
        private SyteVia.Common.Windows.UI.Controls.ImageButton upgradeButton;
        private SyteVia.Common.Windows.UI.Controls.ImageButton settingsButton;
        private SyteVia.Common.Windows.UI.Controls.ImageButton rescanButton;
        private SyteVia.Common.Windows.UI.Controls.CustomPanel innerPanel;
        private SyteVia.Common.Windows.UI.Controls.CustomPanel contentPanel;
        private SyteVia.Common.Windows.UI.Controls.ImageButton closeButton;
        private SyteVia.Common.Windows.UI.Controls.Advertiser advertiser1;
        private System.Windows.Forms.NotifyIcon notifyIcon1;
        private SyteVia.Common.Windows.UI.Controls.CustomPanel buttonPanel;
        private SyteVia.Common.Windows.UI.Controls.ImageButton registerButton;
        private SyteVia.Common.Windows.UI.Controls.ImageButton likeUsButton;
        #endregion

        #region class public members
        #region constructors
        public MainForm() : this(null)
        {
            return;
        }

        /// <summary>
        /// The controller must be a ClientWizardController, because GetController's result is used
        /// below without a null check.
        /// </summary>
        public MainForm(ClientWizardController controller) : base(controller)
        {
            InitializeComponent();

            // The wizard hosts its panels in contentPanel instead of the dialog itself, which is
            // what WizardDialog falls back to when this is unset.
            UserInterfaceContainerControl = this.contentPanel;

            GetController().AddConnected(new EventHandler(Controller_Connected));
            GetController().AddValidatedRegistrationKey(new ValidateRegistrationKeyCompleteEventHandler(Controller_ValidateRegistrationKeyComplete));

            // The navigating-from and navigated-to handlers pair up: mouse handlers are removed
            // from the old panel's controls and added again to the new control tree.
            Controller.NavigatingFromPanel += Controller_OnNavigatingFromPanel;
            Controller.NavigatedFromPanel += Controller_OnNavigatedFromPanel;
            Controller.NavigatingToPanel += Controller_OnNavigatingToPanel;
            Controller.NavigatedToPanel += Controller_OnNavigatedToPanel;

            // One handler serves the whole form; Control_MouseDown, Control_MouseMove and
            // Control_MouseUp forward to it in form client coordinates, and it raises Dragging.
            dragDropHandler = new DragDropHandler();
            dragDropHandler.AllowLeftButtonDrag = true;
            dragDropHandler.MouseMoveThreshold = new Size(3, 3);
            dragDropHandler.Dragging += this.dragDropHandler_Dragging;

            // The resource is expected as "width,height", for example "800,372", which gives a
            // 800×372 window that also cannot shrink below that size.
            string defaultSize = (Properties.Resources.MainFormDefaultSize);

            if (!string.IsNullOrEmpty(defaultSize))
            {
                // A value with one field or a non-number throws inside this block, and the
                // exception is swallowed, so the designer size of 799×502 stays.
                try
                {
                    string[] parts = defaultSize.Split(new char[] { ',' });
                    var size = new Size(Convert.ToInt32(parts[0].Trim()), Convert.ToInt32(parts[1].Trim()));
                    this.Size = size; this.MinimumSize = size;
                }
                catch { }
            }

            // Hides the upgrade button and packs home, settings and rescan to the left; the
            // upgrade button is never shown from this file.
            PositionButtons(false);

            // Must run before LayoutAdvertiser, which reads the advertisementLoaded flag this
            // sets.
            LoadAdvertisement();

            // With no banner and no expansion, innerPanel ends at advertiser1's top: its height
            // becomes 362 − 12 = 350 and the form height becomes 350 + 22 = 372.
            LayoutAdvertiser(advertisementLoaded, false);
        }
        #endregion

        /// <summary>Gets the controller for this main form</summary>
        public ClientWizardController GetController()
        {
            // Returns null when the base controller is not a ClientWizardController, because of
            // the as-cast.
            return base.Controller as ClientWizardController;
        }

        /// <summary>Gets whether or not the advertisement banner is enabled.</summary>
        /// <returns>Always false.</returns>
        public bool IsAdvertiserEnabled()
        {
            return false;
        }
        #endregion

        #region class public methods

        /// <summary>Sets the enabled state of the navigation buttons</summary>
        /// <param name="enabled">Whether or not the buttons should be enabled</param>
        public void SetNavigationEnabled(bool enabled)
        {
            // Invoke blocks the calling thread until the UI thread has run this same method with
            // the same argument.
            if (InvokeRequired)
            { Invoke(new StateChangedHandler(SetNavigationEnabled), enabled); return; }

            // Only these four buttons follow the state; the close, upgrade and Like Us buttons
            // stay as they are.
            this.registerButton.Enabled = enabled;
            this.homeButton.Enabled = enabled;
            this.settingsButton.Enabled = enabled;
            this.rescanButton.Enabled = enabled;
        }

        /// <summary>Sets the enabled state of the application panel</summary>
        /// <param name="enabled">Whether or not the panel should be enabled</param>
        public void SetPanelEnabled(bool enabled)
        {
            if (InvokeRequired)
            { Invoke(new StateChangedHandler(SetPanelEnabled), enabled); return; }

            // Drawing is suspended so that all the buttons and the active panel change state in
            // one repaint instead of flickering one by one.
            SuspendDrawing(this, true);

            try
            {
                SetNavigationEnabled(enabled);

                if (GetController().ActivePanel != null)
                    GetController().ActivePanel.Enabled = enabled;
            }
            finally
            {
                // Runs in finally so repainting is switched back on even when setting
                // ActivePanel.Enabled throws.
                SuspendDrawing(this, false);
            }
        }

        /// <summary>Displays a balloon tip on the tray icon.</summary>
        /// <param name="message">The text to be displayed on the balloon tip.</param>
        public void ShowBalloonTip(string message)
        {
            if (InvokeRequired)
            { Invoke(new StatusMessageHandler(ShowBalloonTip), message); return; }

            try
            {
                // The tray icon is made visible only for the tip; notifyIcon1_BalloonTipClosed
                // hides it again.
                this.notifyIcon1.Visible = true;
                this.notifyIcon1.BalloonTipIcon = ToolTipIcon.Info;
                this.notifyIcon1.BalloonTipTitle = GetController().GetProductName();

                this.notifyIcon1.BalloonTipText = message;

                // Asks for a 3000 ms timeout; the operating system may clamp this value.
                this.notifyIcon1.ShowBalloonTip(3000);
            }
            catch (NullReferenceException)
            {
            }
        }

        /// <summary>Shows or hides the register button depending on whether a user token exists.</summary>
        public void RefreshRegistrationState()
        {
            // Without a controller this stays false, so ShowRegisterButton shows the register
            // button.
            bool hasUserToken = false;

            if (GetController() != null)
            {
                hasUserToken = GetController().HasUserToken();
            }

            this.ShowRegisterButton(hasUserToken);
        }

        /// <summary>Lays out the button panel around the register button.</summary>
        /// <param name="registered">True hides the register button, otherwise it is shown.</param>
        public void ShowRegisterButton(bool registered)
        {
            // The parameter means "registered": true hides the button, and buttonPanel slides left
            // into its place.
            if (registered)
            {
                this.registerButton.Visible = false;
                this.buttonPanel.Left = this.registerButton.Left;
            }
            else
            {
                this.registerButton.Visible = true;
                this.buttonPanel.Left = this.registerButton.Right;
            }

            // The panel fills the space up to 6 px before the logo. With the designer layout
            // (register button 19–114, logo at 538), the shown case gives Left 114 and Width 418,
            // and the hidden case gives Left 19 and Width 513.
            this.buttonPanel.Width = this.logoPictureBox.Left - this.buttonPanel.Left - 6;
        }

        /// <summary>Positions the content panel below the logo or at its original top.</summary>
        /// <param name="useOriginalTop">Whether the content panel keeps its original top</param>
        public void LayoutContentPanel(bool useOriginalTop)
        {
            // The original top is captured only once, before this method has moved the panel, so
            // true can always return it to the designer top of 84.
            if (!contentPanelTop.HasValue)
            {
                contentPanelOffset = logoPictureBox.Bottom - contentPanel.Top;
                contentPanelTop = contentPanel.Top;
            }

            // The logo's bottom is 9 + 90 = 99, so false moves the panel 15 px lower than its
            // original top of 84.
            if (useOriginalTop)
                contentPanel.Top = contentPanelTop.Value;
            else
                contentPanel.Top = logoPictureBox.Bottom;

            // Height runs to 25 px above innerPanel's bottom. After the constructor layout that
            // bottom is 362, giving 362 − 84 − 25 = 253 at the original top, or 362 − 99 − 25 =
            // 238 below the logo.
            contentPanel.Height = innerPanel.Bottom - contentPanel.Top - 25;
        }
        #endregion

        #region class protected methods

        /// <summary>Called when the registration key has been validated</summary>
        protected virtual void RefreshState()
        {
            // A virtual hook for derived forms; by default it only re-evaluates whether the
            // register button is shown.
            RefreshRegistrationState();
        }

        /// <summary>Called when the controller has connected</summary>
        protected virtual void ResetState()
        {
        }
        #endregion

        #region class private methods

        /// <summary>
        /// Walks the whole control tree of the form, so panels added by navigation also start a
        /// window drag when the user presses on them.
        /// </summary>
        void AttachMouseEvents()
        {
            if (mouseEventsAttached)
                return;

            try
            {
                AttachMouseDownEvents(this);
                AttachMouseUpEvents(this);
                AttachMouseMoveEvents(this);
            }
            finally
            {
                // The flag is set in finally, so a failure part way through the walk still counts
                // as attached and a second attach does not run.
                mouseEventsAttached = true;
            }
        }

        void DetachMouseEvents()
        {
            if (!mouseEventsAttached)
                return;

            try
            {
                DetachMouseDownEvents(this);
                DetachMouseUpEvents(this);
                DetachMouseMoveEvents(this);
            }
            finally
            {
                // Cleared in finally, so the next navigation can always attach again.
                mouseEventsAttached = false;
            }
        }

        void AttachMouseDownEvents(Control c)
        {
            // Returning here also skips the button's children, so nothing inside a button gets
            // drag handlers.
            if (IsButtonControl(c))
                return;

            c.MouseDown += Control_MouseDown;

            foreach (Control child in c.Controls) { AttachMouseDownEvents(child); }
        }

        void DetachMouseDownEvents(Control c)
        {
            if (IsButtonControl(c))
                return;

            c.MouseDown -= Control_MouseDown;

            foreach (Control child in c.Controls) { DetachMouseDownEvents(child); }
        }

        void AttachMouseUpEvents(Control c)
        {
            if (IsButtonControl(c))
                return;

            c.MouseUp += Control_MouseUp;

            foreach (Control child in c.Controls) { AttachMouseUpEvents(child); }
        }

        void DetachMouseUpEvents(Control c)
        {
            if (IsButtonControl(c))
                return;

            c.MouseUp -= Control_MouseUp;

            foreach (Control child in c.Controls) { DetachMouseUpEvents(child); }
        }

        void AttachMouseMoveEvents(Control c)
        {
            if (IsButtonControl(c))
                return;

            c.MouseMove += Control_MouseMove;

            foreach (Control child in c.Controls) { AttachMouseMoveEvents(child); }
        }

        void DetachMouseMoveEvents(Control c)
        {
            if (IsButtonControl(c))
                return;

            c.MouseMove -= Control_MouseMove;

            foreach (Control child in c.Controls) { DetachMouseMoveEvents(child); }
        }

        /// <summary>
        /// Matches controls that take their own clicks; a click on them should not be read as a
        /// window drag.
        /// </summary>
        bool IsButtonControl(Control c)
        {
            // buttons keep their own click handling and do not start a drag
            return (c is IButtonControl) || (c is LocalizableStateButton) || (c is ImageButton);
        }

        private void LoadAdvertisement()
        {
            string url = null;
            Uri uri = null;

            try
            {
                // IsAdvertiserEnabled returns false, so with this code the banner settings are
                // read only if a subclass or later change alters that method.
                if (IsAdvertiserEnabled())
                {
                    // The application configuration value takes precedence; the controller's
                    // configuration is consulted only when that value is missing or empty.
                    url = ConfigurationManager.AppSettings["AdvertiserUrl"];

                    if (string.IsNullOrEmpty(url))
                        url = GetController().GetConfig().AdvertiserUrl;

                    if (!string.IsNullOrEmpty(url))
                    {
                        // The query passes the banner's pixel height and width, a fixed key and
                        // the API key, so the server can size the advertisement.
                        url = string.Format("{0}?h={1}&w={2}&k={3}&apiKey={4}",
                                            url,
                                            advertiser1.AdvertisementSize.Height.ToString(),
                                            advertiser1.AdvertisementSize.Width.ToString(),
                                            "calnelio",
                                            GetController().GetConfig().APIKey.ToString());
                        uri = new Uri(url);

                        // Uri's != operator compares values. A changed address is loaded fresh;
                        // the same address is only refreshed.
                        if (advertiser1.AdvertisementUri != uri)
                            advertiser1.AdvertisementUri = new Uri(url);
                        else
                            advertiser1.Refresh();

                        advertisementLoaded = true;
                    }
                }
            }
            catch
            {
                // Any failure, such as a malformed address or a missing configuration, marks the
                // banner as not loaded, so LayoutAdvertiser keeps it hidden.
                advertisementLoaded = false;
            }
        }

        private void LayoutAdvertiser(bool showAdvertiser, bool expandContent)
        {
            try
            {
                // The banner can be shown only when all three conditions hold; otherwise the
                // layout falls through to the two no-banner branches below.
                if (IsAdvertiserEnabled() && showAdvertiser && advertisementLoaded)
                {
                    if (expandContent)
                    {
                        // Expanded with the banner enabled: innerPanel stretches over the banner's
                        // area to 6 px above its bottom, and the banner is hidden.
                        innerPanel.Height = advertiser1.Bottom - innerPanel.Top - 6;
                        this.Height = advertiser1.Bottom + 12;
                        advertiser1.Visible = false;
                    }
                    else
                    {
                        innerPanel.Height = advertiser1.Top - innerPanel.Top - 6;
                        // Both banner branches keep the form 12 px taller than the banner's
                        // bottom: 362 + 128 + 12 = 502.
                        this.Height = advertiser1.Bottom + 12;
                        advertiser1.Visible = true;
                    }
                }
                else if (expandContent)
                {
                    // Expanded without a banner: innerPanel height is 490 − 12 = 478 and the form
                    // height is 478 + 22 = 500.
                    innerPanel.Height = advertiser1.Bottom - innerPanel.Top;
                    this.Height = innerPanel.Height + 22;
                    advertiser1.Visible = false;
                }
                else
                {
                    // Normal layout without a banner: innerPanel height is 362 − 12 = 350 and the
                    // form height is 372.
                    innerPanel.Height = advertiser1.Top - innerPanel.Top;
                    this.Height = innerPanel.Height + 22;
                    advertiser1.Visible = false;
                }
            }
            catch { }
        }

        private void PositionButtons(bool showUpgrade)
        {
            // Starting from the upgrade button's left, each button is placed 2 px after the
            // previous one. When the upgrade button is hidden with its Left at 1, home gets 1,
            // settings 65 and rescan 129.
            int left = this.upgradeButton.Left;
            this.upgradeButton.Visible = showUpgrade;

            if (showUpgrade)
                left = this.upgradeButton.Right + 2;

            this.homeButton.Left = left;
            left = this.homeButton.Right + 2;
            this.settingsButton.Left = left;
            left = this.settingsButton.Right + 2;
            this.rescanButton.Left = left;
        }

        private void SuspendDrawing(Control control, bool suspend)
        {
            if (suspend)
            {
                if (control.IsHandleCreated && control.Visible)
                {
                    // Only the transition from 0 to 1 sends the message, so nested suspends do not
                    // repeat it. When the control has no handle or is hidden, no message is sent
                    // and the count is not raised.
                    if (redrawSuspendCount++ == 0)
                        NativeMethods.SendMessage(control.Handle, WmSetRedraw, RedrawOff, 0);
                }
                return;
            }

            // A resume without an active suspension leaves the count at zero instead of taking it
            // negative.
            if (redrawSuspendCount == 0)
                return;

            if (--redrawSuspendCount == 0)
            {
                NativeMethods.SendMessage(control.Handle, WmSetRedraw, RedrawOn, 0);
                // Painting was skipped while redraw was off, so the control and all its children
                // are invalidated to repaint at once.
                control.Invalidate(true);
            }
        }
        #endregion

        #region class event handlers

        #region wizard events
        /// <summary>Called when the main form is loaded</summary>
        /// <param name="e">Event arguments</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            RefreshRegistrationState();

            // MinimumSize is scaled by the controller's DPI factor and truncated to int; for
            // example, 1.25 turns a width of 800 into 1000.
            float scaleFactor = GetController().GetDpiMultiple();
            Size size = this.MinimumSize;
            this.MinimumSize = new Size((int)(size.Width * scaleFactor), (int)(size.Height * scaleFactor));

            string lastRectangle = GetController().GetUserSettings().LastRectangle;
            // The expected format is "left,top,width,height". A null value, fewer than four fields
            // or a non-number throws here, and this method does not catch it.
            string[] coords = lastRectangle.Split(new char[] { ',' });
            int left = Convert.ToInt32(coords[0]);
            int top = Convert.ToInt32(coords[1]);
            int width = Convert.ToInt32(coords[2]);
            // The height field is still parsed, so a non-numeric height throws, but the result is
            // not applied.
            Convert.ToInt32(coords[3]);

            // "0,0,0,0" means no remembered place. The saved place is used only if the top is on
            // screen and the right edge plus 20 px is not left of zero: left −500 with width 480
            // passes (−500 + 480 + 20 = 0), but left −501 does not.
            if (GetController().GetUserSettings().LastRectangle != "0,0,0,0" && left + width + 20 >= 0 && top >= 0)
            {
                // client has remembered last location
                this.StartPosition = FormStartPosition.Manual;
                this.Location = new Point(left, top);
                // Only the position and width are restored; the height comes from the layout
                // methods.
                this.Width = width;
            }
            else
            {
                this.StartPosition = FormStartPosition.WindowsDefaultLocation;
            }
        }

        /// <summary>Called when the main form is enabled or disabled</summary>
        /// <param name="e">Event arguments</param>
        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            // Disabling the whole form also disables the navigation buttons and the active panel,
            // inside one suspended repaint.
            SetPanelEnabled(this.Enabled);

            return;
        }

        /// <summary>Drags the form to where the mouse is moved.</summary>
        /// <param name="sender">The control that fired the event</param>
        /// <param name="e">Mouse event arguments</param>
        private void dragDropHandler_Dragging(object sender, MouseEventArgs e)
        {
            // now move the form to match the new mouse location

            Point newMouseLocation = ((Control)sender).PointToScreen(new Point(e.X, e.Y));

            // set the new form location, relative to the mouse
            newMouseLocation.Offset(dragDropHandler.MouseDownLocation.X * -1,
                                    dragDropHandler.MouseDownLocation.Y * -1);

            // The form has no border, so its client origin equals its Location. Subtracting the
            // press point keeps the grabbed spot under the cursor: a press at client (100,20) and
            // a cursor at screen (600,400) put the form at (500,380).
            this.Location = newMouseLocation;
        }

        /// <summary>Called when the controller is about to navigate from a panel</summary>
        /// <param name="sender"></param>
        /// <param name="e">Event arguments</param>
        private void Controller_OnNavigatingFromPanel(Object sender, WizardPanelCancelEventArgs e)
        {
            // Removing the handlers before the panel changes keeps them off the old panel's
            // controls; the handler for the arrival of the new panel attaches them again.
            DetachMouseEvents();
        }

        /// <summary>Called when the controller has navigated from a panel</summary>
        /// <param name="sender"></param>
        /// <param name="e">Event arguments</param>
        private void Controller_OnNavigatedFromPanel(Object sender, WizardPanelEventArgs e)
        {
        }

        /// <summary>Called when the controller is about to navigate to a panel</summary>
        /// <param name="sender"></param>
        /// <param name="e">Event arguments</param>
        private void Controller_OnNavigatingToPanel(Object sender, WizardPanelCancelEventArgs e)
        {
        }

        /// <summary>Called when the controller has navigated to a panel</summary>
        /// <param name="sender"></param>
        /// <param name="e">Event arguments</param>
        private void Controller_OnNavigatedToPanel(Object sender, WizardPanelEventArgs e)
        {
            bool expandContent = false;
            WizardPanelBase basePanel = e.WizardPanel as WizardPanelBase;

            // Panels that are not WizardPanelBase skip all the layout and leave the mouse handlers
            // detached until the next navigation.
            if (basePanel == null)
                return;

            // the rescan button is shown once a machine is known and we are not on the scan panel
            this.rescanButton.Visible = GetController().HasMachine() && e.WizardPanel.NavigateName != "scan";

            // Panels that can move next keep the content at its original top; the others place it
            // below the logo.
            LayoutContentPanel(basePanel.CanMoveNext);

            expandContent = false;

            SettingsPanel settingsPanel = basePanel as SettingsPanel;
            // Expansion is only for the settings panel while it shows its advanced page, which
            // gets the extra height.
            if (settingsPanel != null && settingsPanel.CurrentPage is AdvancedSettingsPage)
                expandContent = true;

            LayoutAdvertiser(basePanel.CanMoveBack, expandContent);

            // Attaching happens last, after the new panel is in the control tree, so the walk
            // reaches the new panel's controls.
            AttachMouseEvents();
        }

        private void Controller_ValidateRegistrationKeyComplete(object sender, ValidateRegistrationKeyCompleteEventArgs e)
        {
            // Routed through virtual hooks, so derived forms can react to these controller events.
            RefreshState();
        }

        private void Controller_Connected(object sender, EventArgs e)
        {
            ResetState();
        }
        #endregion

        #region mouse
        private void Control_MouseDown(object sender, MouseEventArgs e)
        {
            if (sender != this)
            {
                // A child reports coordinates relative to itself, so the point goes through screen
                // space to form client coordinates; DragDropHandler then stores one consistent
                // press location.
                Point screenPoint = ((Control)sender).PointToScreen(e.Location);
                Point clientPoint = this.PointToClient(screenPoint);
                e = new MouseEventArgs(e.Button, e.Clicks, clientPoint.X, clientPoint.Y, e.Delta);
            }

            // The form is passed as the sender, which dragDropHandler_Dragging uses when it
            // converts the point to screen coordinates.
            dragDropHandler.MouseDown(this, e);
        }

        private void Control_MouseMove(object sender, MouseEventArgs e)
        {
            if (sender != this)
            {
                Point screenPoint = ((Control)sender).PointToScreen(e.Location);
                Point clientPoint = this.PointToClient(screenPoint);
                e = new MouseEventArgs(e.Button, e.Clicks, clientPoint.X, clientPoint.Y, e.Delta);
            }

            dragDropHandler.MouseMove(this, e);
        }

        private void Control_MouseUp(object sender, MouseEventArgs e)
        {
            if (sender != this)
            {
                Point screenPoint = ((Control)sender).PointToScreen(e.Location);
                Point clientPoint = this.PointToClient(screenPoint);
                e = new MouseEventArgs(e.Button, e.Clicks, clientPoint.X, clientPoint.Y, e.Delta);
            }

            dragDropHandler.MouseUp(this, e);
        }
        #endregion

        #region advertiser and tray
        private void advertiser1_AdvertisementDisliked(object sender, System.EventArgs e)
        {
            // Reports the address currently loaded in the banner.
            MessageBox.Show(string.Format("The advertisement '{0}' has been disliked.", advertiser1.AdvertisementUri.ToString()));
        }

        private void advertiser1_AdvertisementLiked(object sender, System.EventArgs e)
        {
            MessageBox.Show(string.Format("The advertisement '{0}' has been liked.", advertiser1.AdvertisementUri.ToString()));
        }

        private void notifyIcon1_BalloonTipClosed(object sender, System.EventArgs e)
        {
            // Paired with ShowBalloonTip, which makes the icon visible each time, so the tray icon
            // exists only while a tip is shown.
            this.notifyIcon1.Visible = false;
        }
        #endregion

        #region buttons
        /// <summary>Called when the close button is clicked</summary>
        /// <param name="sender">object that invoked the event</param>
        /// <param name="e">Event arguments</param>
        private void closeButton_Click(object sender, System.EventArgs e)
        {
            // Closing goes through the controller's finish navigation instead of closing the form
            // directly.
            Controller.NavigateFinish();
        }

        /// <summary>Called when the register button is clicked</summary>
        /// <param name="sender">object that invoked the event</param>
        /// <param name="e">Event arguments</param>
        private void registerButton_Click(object sender, System.EventArgs e)
        {
            if (GetController() != null)
            {
                GetController().ShowRegistrationDialog();
            }
        }

        /// <summary>Called when the home button is clicked</summary>
        /// <param name="sender">Object that invoked the event.</param>
        /// <param name="e">Event arguments.</param>
        private void homeButton_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Asking for the panel already shown does nothing, which avoids leaving and
                // re-entering it.
                if (!Controller.IsNavigatedTo("welcome"))
                {
                    Controller.NavigateTo("welcome");
                }
            }
            catch (Exception x)
            {
                // Navigation errors are passed to the shared handler under the "Client" category
                // instead of reaching the message loop.
                ExceptionUtility.HandleException(x, "Client");
            }
        }

        /// <summary>Called when the upgrade to premium button is clicked</summary>
        /// <param name="sender">object that invoked the event</param>
        /// <param name="e">Event arguments</param>
        private void upgradeButton_Click(object sender, System.EventArgs e)
        {
            // Without this check GetConfig would be called with no configuration loaded.
            if (!GetController().HasConfig())
                return;

            // and if there is an upgrade url
            if (!string.IsNullOrEmpty(GetController().GetConfig().PremiumUpgradeUrl))
            {
                // upgrade url
                WindowsUtility.OpenDefaultBrowser(GetController().GetConfig().PremiumUpgradeUrl);
            }
        }

        /// <summary>Called when the settings button is clicked</summary>
        /// <param name="sender">object that invoked the event</param>
        /// <param name="e">Event arguments</param>
        private void settingsButton_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!Controller.IsNavigatedTo("settings"))
                {
                    Controller.NavigateTo("settings");
                }
            }
            catch (Exception x)
            {
                ExceptionUtility.HandleException(x, "Client");
            }
        }

        /// <summary>Called when the rescan button is clicked</summary>
        /// <param name="sender">object that invoked the event</param>
        /// <param name="e">Event arguments</param>
        private void rescanButton_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!Controller.IsNavigatedTo("scan"))
                {
                    Controller.NavigateTo("scan");
                }
            }
            catch (Exception x)
            {
                ExceptionUtility.HandleException(x, "Client");
            }
        }

        /// <summary>Called when the Like Us button is clicked</summary>
        /// <param name="sender">object that invoked the event</param>
        /// <param name="e">Event arguments</param>
        private void likeUsButton_Click(object sender, System.EventArgs e)
        {
            // The dialog is modal and owned by this form, and it is disposed in finally even if
            // ShowDialog throws.
            var dialog = new LikeUsDialog(GetController());
            try
            {
                dialog.ShowDialog(this);
            }
            finally
            {
                if (dialog != null)
                    dialog.Dispose();
            }

        }

        /// <summary>Called when the logo is clicked</summary>
        /// <param name="sender">object that invoked the event</param>
        /// <param name="e">Event arguments</param>
        private void logoPictureBox_Click(object sender, System.EventArgs e)
        {
            // Clicking the logo opens the distributor page only when a configuration exists and
            // gives a non-empty address.
            if (!GetController().HasConfig())
            {
                return;
            }

            if (String.IsNullOrEmpty(GetController().GetConfig().DistributorURL))
            {
                return;
            }

            WindowsUtility.OpenDefaultBrowser(GetController().GetConfig().DistributorURL);
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    // The components container owns toolTip1 and notifyIcon1, so disposing it also
                    // removes the tray icon.
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }
        #endregion

        #region component designer generated code

        #region methods
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            SyteVia.Common.Windows.UI.Controls.CustomPanel.CustomPanelCurvature customPanelCurvature1 = new SyteVia.Common.Windows.UI.Controls.CustomPanel.CustomPanelCurvature();
            SyteVia.Common.Windows.UI.Controls.CustomPanel.CustomPanelCurvature customPanelCurvature2 = new SyteVia.Common.Windows.UI.Controls.CustomPanel.CustomPanelCurvature();
            SyteVia.Common.Windows.UI.Controls.CustomPanel.CustomPanelCurvature customPanelCurvature3 = new SyteVia.Common.Windows.UI.Controls.CustomPanel.CustomPanelCurvature();
            SyteVia.Common.Windows.UI.Controls.CustomPanel.CustomPanelCurvature customPanelCurvature4 = new SyteVia.Common.Windows.UI.Controls.CustomPanel.CustomPanelCurvature();
            SyteVia.Common.Windows.UI.Controls.CustomPanel.CustomPanelCurvature customPanelCurvature5 = new SyteVia.Common.Windows.UI.Controls.CustomPanel.CustomPanelCurvature();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.mainPanel = new SyteVia.Common.Windows.UI.Controls.CustomPanel();
            this.closeButton = new SyteVia.Common.Windows.UI.Controls.ImageButton();
            this.advertiser1 = new SyteVia.Common.Windows.UI.Controls.Advertiser();
            this.innerPanel = new SyteVia.Common.Windows.UI.Controls.CustomPanel();
            this.registerButton = new SyteVia.Common.Windows.UI.Controls.ImageButton();
            this.buttonPanel = new SyteVia.Common.Windows.UI.Controls.CustomPanel();
            this.likeUsButton = new SyteVia.Common.Windows.UI.Controls.ImageButton();
            this.upgradeButton = new SyteVia.Common.Windows.UI.Controls.ImageButton();
            this.settingsButton = new SyteVia.Common.Windows.UI.Controls.ImageButton();
            this.homeButton = new SyteVia.Common.Windows.UI.Controls.ImageButton();
            this.rescanButton = new SyteVia.Common.Windows.UI.Controls.ImageButton();
            this.logoPictureBox = new System.Windows.Forms.PictureBox();
            this.contentPanel = new SyteVia.Common.Windows.UI.Controls.CustomPanel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.mainPanel.SuspendLayout();
            this.innerPanel.SuspendLayout();
            this.buttonPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // mainPanel
            // 
            this.mainPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(1)))), ((int)(((byte)(103)))), ((int)(((byte)(204)))));
            this.mainPanel.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(82)))), ((int)(((byte)(183)))), ((int)(((byte)(246)))));
            this.mainPanel.BorderColor = System.Drawing.Color.Gray;
            this.mainPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.mainPanel.Controls.Add(this.closeButton);
            this.mainPanel.Controls.Add(this.advertiser1);
            this.mainPanel.Controls.Add(this.innerPanel);
            customPanelCurvature1.All = new System.Nullable<int>(0);
            customPanelCurvature1.Bottom = new System.Nullable<int>(0);
            customPanelCurvature1.BottomLeft = 0;
            customPanelCurvature1.BottomRight = 0;
            customPanelCurvature1.FlipHorizontal = SyteVia.Common.Graphics.Curvature.CurvatureCorners.None;
            customPanelCurvature1.FlipVertical = SyteVia.Common.Graphics.Curvature.CurvatureCorners.None;
            customPanelCurvature1.Top = new System.Nullable<int>(0);
            customPanelCurvature1.TopLeft = 0;
            customPanelCurvature1.TopRight = 0;
            this.mainPanel.Curvature = customPanelCurvature1;
            this.mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainPanel.GradientDirection = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.mainPanel.HeaderColor = System.Drawing.SystemColors.Window;
            this.mainPanel.HeaderColor2 = System.Drawing.SystemColors.Window;
            this.mainPanel.HeaderFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
            this.mainPanel.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.mainPanel.HeaderGradientDirection = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.mainPanel.HeaderImage = null;
            this.mainPanel.HeaderVisible = false;
            this.mainPanel.Image = null;
            this.mainPanel.ImageLocation = new System.Drawing.Point(4, 4);
            this.mainPanel.ImageSize = new System.Drawing.Size(0, 0);
            this.mainPanel.Location = new System.Drawing.Point(0, 0);
            this.mainPanel.Name = "mainPanel";
            this.mainPanel.ShadowColor = System.Drawing.Color.Gray;
            this.mainPanel.ShadowThickness = 0;
            this.mainPanel.ShadowVisible = false;
            this.mainPanel.Size = new System.Drawing.Size(799, 502);
            this.mainPanel.TabIndex = 2;
            this.mainPanel.TextLocation = new System.Drawing.Point(0, 0);
            // 
            // closeButton
            // 
            this.closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.closeButton.BackColor = System.Drawing.Color.Transparent;
            this.closeButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.closeButton.DisabledImage = null;
            this.closeButton.Image = global::SelroRex.Client.Properties.Resources.close;
            this.closeButton.Location = new System.Drawing.Point(768, 6);
            this.closeButton.MouseOverImage = global::SelroRex.Client.Properties.Resources.closeShadow;
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(25, 25);
            this.closeButton.TabIndex = 8;
            this.toolTip1.SetToolTip(this.closeButton, "Exit SelroRex");
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
            // 
            // advertiser1
            // 
            this.advertiser1.AdvertisementSize = new System.Drawing.Size(735, 94);
            this.advertiser1.AdvertisementUri = new System.Uri("about:blank", System.UriKind.Absolute);
            this.advertiser1.BackColor = System.Drawing.Color.Transparent;
            this.advertiser1.BackColor2 = System.Drawing.Color.Transparent;
            this.advertiser1.BorderColor = System.Drawing.Color.Black;
            this.advertiser1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            customPanelCurvature2.All = new System.Nullable<int>(0);
            customPanelCurvature2.Bottom = new System.Nullable<int>(0);
            customPanelCurvature2.BottomLeft = 0;
            customPanelCurvature2.BottomRight = 0;
            customPanelCurvature2.FlipHorizontal = SyteVia.Common.Graphics.Curvature.CurvatureCorners.None;
            customPanelCurvature2.FlipVertical = SyteVia.Common.Graphics.Curvature.CurvatureCorners.None;
            customPanelCurvature2.Top = new System.Nullable<int>(0);
            customPanelCurvature2.TopLeft = 0;
            customPanelCurvature2.TopRight = 0;
            this.advertiser1.Curvature = customPanelCurvature2;
            this.advertiser1.GradientDirection = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
            this.advertiser1.HeaderColor = System.Drawing.Color.LightGray;
            this.advertiser1.HeaderColor2 = System.Drawing.SystemColors.Window;
            this.advertiser1.HeaderFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
            this.advertiser1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.advertiser1.HeaderGradientDirection = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.advertiser1.HeaderImage = null;
            this.advertiser1.HeaderVisible = false;
            this.advertiser1.Image = null;
            this.advertiser1.ImageLocation = new System.Drawing.Point(4, 4);
            this.advertiser1.ImageSize = new System.Drawing.Size(0, 0);
            this.advertiser1.Location = new System.Drawing.Point(12, 362);
            this.advertiser1.Name = "advertiser1";
            this.advertiser1.RefreshInterval = System.TimeSpan.Parse("00:00:05");
            this.advertiser1.ShadowColor = System.Drawing.Color.Gray;
            this.advertiser1.ShadowVisible = false;
            this.advertiser1.Size = new System.Drawing.Size(773, 128);
            this.advertiser1.TabIndex = 10;
            this.advertiser1.TextLocation = new System.Drawing.Point(0, 0);
            this.advertiser1.ThumbsVisible = false;
            this.advertiser1.AdvertisementLiked += new System.EventHandler(this.advertiser1_AdvertisementLiked);
            this.advertiser1.AdvertisementDisliked += new System.EventHandler(this.advertiser1_AdvertisementDisliked);
            // 
            // innerPanel
            // 
            this.innerPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.innerPanel.BackColor = System.Drawing.SystemColors.Window;
            this.innerPanel.BackColor2 = System.Drawing.SystemColors.Window;
            this.innerPanel.BorderColor = System.Drawing.Color.Gray;
            this.innerPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.innerPanel.BorderWidth = 1;
            this.innerPanel.Controls.Add(this.registerButton);
            this.innerPanel.Controls.Add(this.buttonPanel);
            this.innerPanel.Controls.Add(this.logoPictureBox);
            this.innerPanel.Controls.Add(this.contentPanel);
            customPanelCurvature3.All = null;
            customPanelCurvature3.Bottom = new System.Nullable<int>(50);
            customPanelCurvature3.BottomLeft = 50;
            customPanelCurvature3.BottomRight = 50;
            customPanelCurvature3.FlipHorizontal = SyteVia.Common.Graphics.Curvature.CurvatureCorners.None;
            customPanelCurvature3.FlipVertical = SyteVia.Common.Graphics.Curvature.CurvatureCorners.None;
            customPanelCurvature3.Top = null;
            customPanelCurvature3.TopLeft = 50;
            customPanelCurvature3.TopRight = -50;
            this.innerPanel.Curvature = customPanelCurvature3;
            this.innerPanel.GradientDirection = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
            this.innerPanel.HeaderColor = System.Drawing.Color.LightGray;
            this.innerPanel.HeaderColor2 = System.Drawing.SystemColors.Window;
            this.innerPanel.HeaderFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
            this.innerPanel.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.innerPanel.HeaderGradientDirection = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.innerPanel.HeaderImage = null;
            this.innerPanel.HeaderVisible = false;
            this.innerPanel.Image = null;
            this.innerPanel.ImageLocation = new System.Drawing.Point(4, 4);
            this.innerPanel.ImageSize = new System.Drawing.Size(0, 0);
            this.innerPanel.Location = new System.Drawing.Point(12, 12);
            this.innerPanel.Name = "innerPanel";
            this.innerPanel.ShadowColor = System.Drawing.Color.Gray;
            this.innerPanel.ShadowVisible = false;
            this.innerPanel.Size = new System.Drawing.Size(773, 344);
            this.innerPanel.TabIndex = 7;
            this.innerPanel.TextLocation = new System.Drawing.Point(0, 0);
            // 
            // registerButton
            // 
            this.registerButton.BackColor = System.Drawing.Color.Transparent;
            this.registerButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.registerButton.DisabledImage = global::SelroRex.Client.Properties.Resources.registrationDisabled;
            this.registerButton.Font = new System.Drawing.Font("Arial", 8.25F);
            this.registerButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(1)))), ((int)(((byte)(103)))), ((int)(((byte)(204)))));
            this.registerButton.Image = global::SelroRex.Client.Properties.Resources.registration;
            this.registerButton.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.registerButton.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.registerButton.Location = new System.Drawing.Point(19, 11);
            this.registerButton.MouseOverImage = global::SelroRex.Client.Properties.Resources.registrationShadow;
            this.registerButton.Name = "registerButton";
            this.registerButton.Size = new System.Drawing.Size(95, 67);
            this.registerButton.TabIndex = 9;
            this.registerButton.Text = "Free Registration";
            this.registerButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.toolTip1.SetToolTip(this.registerButton, "Upgrade to Premium Edition");
            this.registerButton.Click += new System.EventHandler(this.registerButton_Click);
            // 
            // buttonPanel
            // 
            this.buttonPanel.BackColor = System.Drawing.Color.Transparent;
            this.buttonPanel.BackColor2 = System.Drawing.Color.Transparent;
            this.buttonPanel.BorderColor = System.Drawing.SystemColors.WindowFrame;
            this.buttonPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.buttonPanel.Controls.Add(this.likeUsButton);
            this.buttonPanel.Controls.Add(this.upgradeButton);
            this.buttonPanel.Controls.Add(this.settingsButton);
            this.buttonPanel.Controls.Add(this.homeButton);
            this.buttonPanel.Controls.Add(this.rescanButton);
            customPanelCurvature4.All = new System.Nullable<int>(0);
            customPanelCurvature4.Bottom = new System.Nullable<int>(0);
            customPanelCurvature4.BottomLeft = 0;
            customPanelCurvature4.BottomRight = 0;
            customPanelCurvature4.FlipHorizontal = SyteVia.Common.Graphics.Curvature.CurvatureCorners.None;
            customPanelCurvature4.FlipVertical = SyteVia.Common.Graphics.Curvature.CurvatureCorners.None;
            customPanelCurvature4.Top = new System.Nullable<int>(0);
            customPanelCurvature4.TopLeft = 0;
            customPanelCurvature4.TopRight = 0;
            this.buttonPanel.Curvature = customPanelCurvature4;
            this.buttonPanel.GradientDirection = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
            this.buttonPanel.HeaderColor = System.Drawing.SystemColors.Window;
            this.buttonPanel.HeaderColor2 = System.Drawing.SystemColors.Window;
            this.buttonPanel.HeaderFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
            this.buttonPanel.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonPanel.HeaderGradientDirection = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.buttonPanel.HeaderHeight = 0;
            this.buttonPanel.HeaderImage = null;
            this.buttonPanel.HeaderVisible = false;
            this.buttonPanel.Image = null;
            this.buttonPanel.ImageLocation = new System.Drawing.Point(4, 4);
            this.buttonPanel.ImageSize = new System.Drawing.Size(0, 0);
            this.buttonPanel.Location = new System.Drawing.Point(115, 9);
            this.buttonPanel.Name = "buttonPanel";
            this.buttonPanel.ShadowColor = System.Drawing.Color.Gray;
            this.buttonPanel.ShadowThickness = 0;
            this.buttonPanel.ShadowVisible = false;
            this.buttonPanel.Size = new System.Drawing.Size(417, 69);
            this.buttonPanel.TabIndex = 8;
            this.buttonPanel.TextLocation = new System.Drawing.Point(0, 0);
            // 
            // likeUsButton
            // 
            this.likeUsButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.likeUsButton.BackColor = System.Drawing.Color.Transparent;
            this.likeUsButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.likeUsButton.DisabledImage = null;
            this.likeUsButton.Font = new System.Drawing.Font("Arial", 8.25F);
            this.likeUsButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(1)))), ((int)(((byte)(103)))), ((int)(((byte)(204)))));
            this.likeUsButton.Image = global::SelroRex.Client.Properties.Resources.likeUs;
            this.likeUsButton.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.likeUsButton.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.likeUsButton.Location = new System.Drawing.Point(352, 1);
            this.likeUsButton.MouseOverImage = null;
            this.likeUsButton.Name = "likeUsButton";
            this.likeUsButton.Size = new System.Drawing.Size(62, 67);
            this.likeUsButton.TabIndex = 6;
            this.likeUsButton.Text = "Like Us";
            this.likeUsButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.toolTip1.SetToolTip(this.likeUsButton, "Re-Scan System");
            this.likeUsButton.Click += new System.EventHandler(this.likeUsButton_Click);
            // 
            // upgradeButton
            // 
            this.upgradeButton.BackColor = System.Drawing.Color.Transparent;
            this.upgradeButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.upgradeButton.DisabledImage = global::SelroRex.Client.Properties.Resources.upgradeDisabled;
            this.upgradeButton.Font = new System.Drawing.Font("Arial", 8.25F);
            this.upgradeButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(1)))), ((int)(((byte)(103)))), ((int)(((byte)(204)))));
            this.upgradeButton.Image = global::SelroRex.Client.Properties.Resources.upgrade;
            this.upgradeButton.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.upgradeButton.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.upgradeButton.Location = new System.Drawing.Point(1, 1);
            this.upgradeButton.MouseOverImage = global::SelroRex.Client.Properties.Resources.upgradeShadow;
            this.upgradeButton.Name = "upgradeButton";
            this.upgradeButton.Size = new System.Drawing.Size(95, 67);
            this.upgradeButton.TabIndex = 3;
            this.upgradeButton.Text = "Premium Upgrade";
            this.upgradeButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.toolTip1.SetToolTip(this.upgradeButton, "Upgrade to Premium Edition");
            this.upgradeButton.Click += new System.EventHandler(this.upgradeButton_Click);
            // 
            // settingsButton
            // 
            this.settingsButton.BackColor = System.Drawing.Color.Transparent;
            this.settingsButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.settingsButton.DisabledImage = global::SelroRex.Client.Properties.Resources.settingsDisabled;
            this.settingsButton.Font = new System.Drawing.Font("Arial", 8.25F);
            this.settingsButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(1)))), ((int)(((byte)(103)))), ((int)(((byte)(204)))));
            this.settingsButton.Image = global::SelroRex.Client.Properties.Resources.settings;
            this.settingsButton.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.settingsButton.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.settingsButton.Location = new System.Drawing.Point(176, 1);
            this.settingsButton.MouseOverImage = global::SelroRex.Client.Properties.Resources.settingsShadow;
            this.settingsButton.Name = "settingsButton";
            this.settingsButton.Size = new System.Drawing.Size(62, 67);
            this.settingsButton.TabIndex = 4;
            this.settingsButton.Text = "Settings";
            this.settingsButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.toolTip1.SetToolTip(this.settingsButton, "Settings");
            this.settingsButton.Click += new System.EventHandler(this.settingsButton_Click);
            // 
            // homeButton
            // 
            this.homeButton.BackColor = System.Drawing.Color.Transparent;
            this.homeButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.homeButton.DisabledImage = global::SelroRex.Client.Properties.Resources.homeDisabled;
            this.homeButton.Font = new System.Drawing.Font("Arial", 8.25F);
            this.homeButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(1)))), ((int)(((byte)(103)))), ((int)(((byte)(204)))));
            this.homeButton.Image = global::SelroRex.Client.Properties.Resources.home;
            this.homeButton.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.homeButton.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.homeButton.Location = new System.Drawing.Point(100, 1);
            this.homeButton.MouseOverImage = global::SelroRex.Client.Properties.Resources.homeShadow;
            this.homeButton.Name = "homeButton";
            this.homeButton.Size = new System.Drawing.Size(62, 67);
            this.homeButton.TabIndex = 0;
            this.homeButton.Text = "Home";
            this.homeButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.toolTip1.SetToolTip(this.homeButton, "SelroRex Home");
            this.homeButton.Click += new System.EventHandler(this.homeButton_Click);
            // 
            // rescanButton
            // 
            this.rescanButton.BackColor = System.Drawing.Color.Transparent;
            this.rescanButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.rescanButton.DisabledImage = global::SelroRex.Client.Properties.Resources.rescanDisabled;
            this.rescanButton.Font = new System.Drawing.Font("Arial", 8.25F);
            this.rescanButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(1)))), ((int)(((byte)(103)))), ((int)(((byte)(204)))));
            this.rescanButton.Image = global::SelroRex.Client.Properties.Resources.rescan;
            this.rescanButton.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.rescanButton.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.rescanButton.Location = new System.Drawing.Point(252, 1);
            this.rescanButton.MouseOverImage = global::SelroRex.Client.Properties.Resources.rescanShadow;
            this.rescanButton.Name = "rescanButton";
            this.rescanButton.Size = new System.Drawing.Size(62, 67);
            this.rescanButton.TabIndex = 5;
            this.rescanButton.Text = "Re-Scan";
            this.rescanButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.toolTip1.SetToolTip(this.rescanButton, "Re-Scan System");
            this.rescanButton.Visible = false;
            this.rescanButton.Click += new System.EventHandler(this.rescanButton_Click);
            // 
            // logoPictureBox
            // 
            this.logoPictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.logoPictureBox.BackColor = System.Drawing.Color.Transparent;
            this.logoPictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.logoPictureBox.Image = global::SelroRex.Client.Properties.Resources.selrorex_small;
            this.logoPictureBox.Location = new System.Drawing.Point(538, 9);
            this.logoPictureBox.Name = "logoPictureBox";
            this.logoPictureBox.Size = new System.Drawing.Size(203, 90);
            this.logoPictureBox.TabIndex = 2;
            this.logoPictureBox.TabStop = false;
            this.logoPictureBox.Click += new System.EventHandler(this.logoPictureBox_Click);
            // 
            // contentPanel
            // 
            this.contentPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.contentPanel.BackColor = System.Drawing.Color.Transparent;
            this.contentPanel.BackColor2 = System.Drawing.Color.Transparent;
            this.contentPanel.BorderColor = System.Drawing.SystemColors.WindowFrame;
            this.contentPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            customPanelCurvature5.All = new System.Nullable<int>(0);
            customPanelCurvature5.Bottom = new System.Nullable<int>(0);
            customPanelCurvature5.BottomLeft = 0;
            customPanelCurvature5.BottomRight = 0;
            customPanelCurvature5.FlipHorizontal = SyteVia.Common.Graphics.Curvature.CurvatureCorners.None;
            customPanelCurvature5.FlipVertical = SyteVia.Common.Graphics.Curvature.CurvatureCorners.None;
            customPanelCurvature5.Top = new System.Nullable<int>(0);
            customPanelCurvature5.TopLeft = 0;
            customPanelCurvature5.TopRight = 0;
            this.contentPanel.Curvature = customPanelCurvature5;
            this.contentPanel.GradientDirection = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
            this.contentPanel.HeaderColor = System.Drawing.SystemColors.Window;
            this.contentPanel.HeaderColor2 = System.Drawing.SystemColors.Window;
            this.contentPanel.HeaderFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
            this.contentPanel.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.contentPanel.HeaderGradientDirection = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.contentPanel.HeaderHeight = 0;
            this.contentPanel.HeaderImage = null;
            this.contentPanel.HeaderVisible = false;
            this.contentPanel.Image = null;
            this.contentPanel.ImageLocation = new System.Drawing.Point(4, 4);
            this.contentPanel.ImageSize = new System.Drawing.Size(0, 0);
            this.contentPanel.Location = new System.Drawing.Point(6, 84);
            this.contentPanel.Name = "contentPanel";
            this.contentPanel.ShadowColor = System.Drawing.Color.Gray;
            this.contentPanel.ShadowThickness = 0;
            this.contentPanel.ShadowVisible = false;
            this.contentPanel.Size = new System.Drawing.Size(759, 249);
            this.contentPanel.TabIndex = 7;
            this.contentPanel.TextLocation = new System.Drawing.Point(0, 0);
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.Text = "notifyIcon1";
            this.notifyIcon1.Visible = true;
            this.notifyIcon1.BalloonTipClosed += new System.EventHandler(this.notifyIcon1_BalloonTipClosed);
            // 
            // CalnelioWizardDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(799, 502);
            this.Controls.Add(this.mainPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "CalnelioWizardDialog";
            this.Text = "SelroRex";
            this.mainPanel.ResumeLayout(false);
            this.innerPanel.ResumeLayout(false);
            this.buttonPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
        #endregion
    }
}
