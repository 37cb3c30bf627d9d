/*
 * Shows a menu of clickable tiles and, when a tile is clicked, swaps in the settings sub-panel
 * whose type is stored in that tile's Tag. Sub-panels are created once by reflection, with this
 * page as the constructor argument, then cached by type in _settingsPanels and reused. CurrentPage
 * holds the state: null means the tile menu is showing, and non-null means a sub-panel sits in
 * contentPanel with the Save/Cancel bar visible. Save validates and saves the user settings, then
 * either returns to the menu or navigates the wizard to "welcome". Back and Cancel first ask the
 * open sub-panel whether it may be left, and hovering over a tile toggles its border and shadow
 * through MouseHandler events.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using SelroRex.Library;
using SyteVia.Common;
using SyteVia.Common.Windows;
using SyteVia.Common.Windows.UI.Controls;
using SyteVia.Common.Windows.UI.Wizard;

namespace SelroRex.Client.Controls.Wizard
{
	internal class SettingsPanel : WizardPanelBase
	{
		#region ...Fields...

		public const string SettingsPageKey = "settings";

		/// <summary>
		/// Backing field for CurrentPage; it is null while the tile menu is shown.
		/// </summary>
		private Settings.SettingsPanel	   _settingsPanel;
		private bool					   _isEnabled = true;
		private MouseHandler			   _machinePanelMouseHandler;
		private MouseHandler			   _downloadPanelMouseHandler;
		private MouseHandler			   _internetPanelMouseHandler;
		private MouseHandler			   _favoritePanelMouseHandler;

		private IContainer				   components;
		private Button					   btnSave;
		private Button					   btnCancel;
		private CustomPanel				   buttonPanel;
		private ToolTip					   toolTip;
		private ErrorProvider			   errorProvider;
		private CustomPanel				   contentPanel;
		private CustomPanel				   machineButton;
		private CustomPanel				   downloadButton;
		private CustomPanel				   internetButton;
		private CustomPanel				   navigationPanel;
		private ImageButton				   backButton;
		private CustomPanel				   favoritesButton;

		/// <summary>
		/// Maps each sub-panel type to the tile that opens it, keyed by the tile's Tag;
		/// InitializeHandlers fills it.
		/// </summary>
		private Dictionary <Type, Control> _settingsPanelButtons	 = new Dictionary <Type, Control>();
		/// <summary>
		/// Cache of created sub-panels by type. A sub-panel stays alive after it is removed from
		/// contentPanel, so Dispose releases each one explicitly.
		/// </summary>
		private Dictionary <Type, Settings.SettingsPanel>	 _settingsPanels				 = new Dictionary <Type, Settings.SettingsPanel>();

		#endregion

		#region ...Constructors...

		public SettingsPanel()
		{}

		/// <summary>
		/// InitializeComponent must run first, because InitializeHandlers tags the tile controls it
		/// creates and attaches handlers to them.
		/// </summary>
		public SettingsPanel(ClientWizardController owner, string name, string previousName, string nextName, bool numbered) :
			base(owner, name, previousName, nextName, numbered)
		{
			InitializeComponent();

			InitializeHandlers();
		}

		#endregion

		#region ...Methods...

		public override bool CanMoveBack
		{
			// Back is always allowed from the menu; from a sub-panel it is allowed only once that
			// page reports all settings entered.
			get { return ((CurrentPage == null) ? true : CurrentPage.AllSettingsEntered); }
		}

		public override bool CanMoveNext
		{
			// Next is never offered, so this page is left through Back, Cancel or Save.
			get { return false; }
		}

		#endregion

		#region ...Properties...

		public Settings.SettingsPanel CurrentPage
		{
			get { return _settingsPanel; }
			private set { _settingsPanel = value; }
		}

		public bool IsEnabled
		{
			get { return _isEnabled; }
		}

		public void SetIsEnabled(bool value)
		{
			_isEnabled = value;
			// Only the stored flag changes and EnabledChanged is raised; Control.Enabled itself is
			// not set here.
			OnEnabledChanged(EventArgs.Empty);
		}

		#endregion

		#region ...Events...

		private void OnSaveButtonClick(object sender, EventArgs e)
		{
			// The open page can veto the save by returning false from QueueProcessingUpdate.
			if (QueueProcessingUpdate() == false)
				return;

			if (CurrentPage == null)
			{
				SetCurrentSettingsPanel(null);
				return;
			}

			CalnelioUserSettings userSettings = Host().GetUserSettings();

			// Settings are saved only after the open page accepts them.
			if (CurrentPage.ValidateSettings(userSettings) == false)
				return;

			userSettings.Save();

			Settings.SettingsDetailPanel detailPanel = CurrentPage as Settings.SettingsDetailPanel;

			// Any page that is not a SettingsDetailPanel, or a detail panel whose
			// CheckDefaultSettings returns false, goes back to the menu; otherwise the wizard
			// moves on to the welcome page.
			if (detailPanel == null || detailPanel.CheckDefaultSettings() == false)
			{
				SetCurrentSettingsPanel(null);
				return;
			}

			try
			{
				Host().NavigateTo("welcome");
			}
			catch (Exception exception)
			{
				ExceptionUtility.HandleException(exception, "Client");
			}
		}

		private void OnCancelButtonClick(object sender, EventArgs e)
		{
			OnBackButtonClick(sender, e);
		}

		/// <summary>
		/// On mouse-over the tile gets a single border and a 4-pixel shadow, and leaving clears
		/// both; Refresh repaints the tile at once.
		/// </summary>
		private void MouseHandlerStatusChanged(object sender, MouseHandler.MouseHandlerEventArgs e)
		{
			CustomPanel panel = e.HandledControl as CustomPanel;

			if (panel == null)
				return;

			panel.SuspendLayout();

			if (e.IsMouseOver == true)
			{
				panel.BorderStyle  = BorderStyle.FixedSingle;
				panel.ShadowThickness = 4;
				panel.ShadowVisible = true;
			}
			else
			{
				panel.BorderStyle  = BorderStyle.None;
				panel.ShadowThickness = 0;
				panel.ShadowVisible = false;
			}

			panel.ResumeLayout();

			panel.Refresh();
		}

		public override void PanelShown()
		{
			try
			{
				base.PanelShown();

				if (Arguments != null)
				{
					// A Type passed as a navigation argument opens that sub-panel directly, and
					// any other argument leaves the menu showing.
					if (Arguments is Type)
						SetCurrentSettingsPanel((Type)Arguments);

					return;
				}
			}
			catch (Exception exception)
			{
				ExceptionUtility.HandleException(exception, "Client");
			}
		}

		public override bool QueryNavigateFrom(NavigateFromReasons reason)
		{
			// While a sub-panel is open, it alone decides whether leaving is allowed.
			if (CurrentPage != null)
				return CurrentPage.QueryNavigateFrom(reason);

			return base.QueryNavigateFrom(reason);
		}

		public override void PanelHidden()
		{
			base.PanelHidden();

			// Hiding resets the page to the menu so the next showing starts there; the cached
			// sub-panels survive.
			SetCurrentSettingsPanel(null);
		}

		#endregion

		#region ...Functions...

		private void InitializeHandlers()
		{
			_machinePanelMouseHandler = new MouseHandler(machineButton);
			_machinePanelMouseHandler.MouseStatusChanged += MouseHandlerStatusChanged;

			_internetPanelMouseHandler = new MouseHandler(internetButton);
			_internetPanelMouseHandler.MouseStatusChanged += MouseHandlerStatusChanged;

			_downloadPanelMouseHandler = new MouseHandler(downloadButton);
			_downloadPanelMouseHandler.MouseStatusChanged += MouseHandlerStatusChanged;

			_favoritePanelMouseHandler = new MouseHandler(favoritesButton);
			_favoritePanelMouseHandler.MouseStatusChanged += MouseHandlerStatusChanged;

			// Each tile's Tag holds the sub-panel type it opens, and the click handlers read it
			// back. The internet tile maps to SettingsDetailPanel, the type that Save checks for.
			machineButton.Tag    = typeof (Settings.MachinePanel);
			internetButton.Tag   = typeof (Settings.SettingsDetailPanel);
			downloadButton.Tag   = typeof (Settings.DownloadSettingsPanel);
			favoritesButton.Tag  = typeof (Settings.FavoritePanel);

			_settingsPanelButtons = new Dictionary <Type, Control>();
			_settingsPanelButtons.Add((Type)machineButton.Tag, machineButton);
			_settingsPanelButtons.Add((Type)internetButton.Tag, internetButton);
			_settingsPanelButtons.Add((Type)downloadButton.Tag, downloadButton);
			_settingsPanelButtons.Add((Type)favoritesButton.Tag, favoritesButton);
		}

		/// <summary>
		/// Passing null removes the current page and shows the menu; passing a type shows that
		/// sub-panel, creating it on first use. Both paths finish with
		/// Host().NavigateToPanel(this).
		/// </summary>
		private void SetCurrentSettingsPanel(Type settingsType)
		{
			Settings.SettingsPanel newSettingsPanel;

			SuspendLayout();

			try
			{
				if (CurrentPage != null)
				{
					// Removing the page does not dispose it, because it stays in the cache.
					contentPanel.Controls.Remove(CurrentPage);
					CurrentPage = null;
				}

				if (settingsType == null)
				{
					buttonPanel.Visible = false;
					// The favorites tile is not toggled here, so it keeps the Visible = false it
					// was given at design time.
					machineButton.Visible = true;
					internetButton.Visible = true;
					downloadButton.Visible = true;

					Host().NavigateToPanel(this);
					return;
				}

				if (_settingsPanels.ContainsKey(settingsType) == false)
				{
					// The sub-panel type needs a constructor that takes this page. SettingsChanged
					// is wired only once, at creation, to enable Save.
					newSettingsPanel = (Settings.SettingsPanel)Activator.CreateInstance(settingsType, this);
					newSettingsPanel.SettingsChanged += OnSettingsPanelChanged;
					newSettingsPanel.Location = new Point(0, navigationPanel.Height);
					newSettingsPanel.Dock = DockStyle.Fill;

					newSettingsPanel.Initialize();

					_settingsPanels.Add(settingsType, newSettingsPanel);
				}

				newSettingsPanel = _settingsPanels[settingsType];

				newSettingsPanel.SuspendLayout();

				try
				{
					contentPanel.Controls.Add(newSettingsPanel);
					// Child index 0 makes this page dock after navigationPanel, so DockStyle.Fill
					// takes the area below the Back bar.
					contentPanel.Controls.SetChildIndex(newSettingsPanel, 0);

					CurrentPage = newSettingsPanel;

					// Save starts disabled on every opening and is enabled only when the page
					// raises SettingsChanged.
					btnSave.Enabled	 = false;
					btnCancel.Enabled = true;

					buttonPanel.Visible = true;
					machineButton.Visible = false;
					internetButton.Visible = false;
					downloadButton.Visible = false;

					newSettingsPanel.UserSettings = Host().CreateUserSettings();

					//update to the new panel
					Host().NavigateToPanel(this);
				}
				finally
				{
					newSettingsPanel.ResumeLayout();
				}
			}
			finally
			{
				ResumeLayout();
			}

			contentPanel.BringToFront();
		}

		private bool QueueProcessingUpdate()
		{
			// With no page open there is nothing to process, so the result is true.
			return (CurrentPage == null ? true : CurrentPage.QueueProcessingUpdate());
		}

		private void OnSettingsPanelChanged(object sender, EventArgs e)
		{
			btnSave.Enabled = true;
		}

		private void OnMachineButtonClick(object sender, EventArgs e)
		{
			SetCurrentSettingsPanel((Type)machineButton.Tag);

			// The machine page refreshes its list on every opening, not only when it is first
			// created.
			if (CurrentPage is Settings.MachinePanel)
				((Settings.MachinePanel)CurrentPage).RefreshMachines();
		}

		private void OnInternetButtonClick(object sender, EventArgs e)
		{
			SetCurrentSettingsPanel((Type)internetButton.Tag);
		}

		private void OnDownloadButtonClick(object sender, EventArgs e)
		{
			SetCurrentSettingsPanel((Type)downloadButton.Tag);
		}

		private void OnFavoritesButtonClick(object sender, EventArgs e)
		{
			SetCurrentSettingsPanel((Type)favoritesButton.Tag);
		}

		private void OnBackButtonClick(object sender, EventArgs e)
		{
			if (QueryNavigateFrom(NavigateFromReasons.Back) == false)
				return;

			// From the menu, Back moves back through the wizard history; from a sub-panel, it
			// returns to the menu.
			if (CurrentPage == null)
				Host().NavigateHistoryBack();
			else
				SetCurrentSettingsPanel(null);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();

			// The cached sub-panels are not all in Controls, so they are disposed here rather than
			// through the control tree.
			if (disposing)
				foreach (Settings.SettingsPanel settingsPanel in _settingsPanels.Values)
					settingsPanel.Dispose();

			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			components = new Container();
			CustomPanel.CustomPanelCurvature contentCurvature = new CustomPanel.CustomPanelCurvature();
			CustomPanel.CustomPanelCurvature favoritesCurvature = new CustomPanel.CustomPanelCurvature();
			CustomPanel.CustomPanelCurvature navigationCurvature = new CustomPanel.CustomPanelCurvature();
			CustomPanel.CustomPanelCurvature downloadCurvature = new CustomPanel.CustomPanelCurvature();
			CustomPanel.CustomPanelCurvature internetCurvature = new CustomPanel.CustomPanelCurvature();
			CustomPanel.CustomPanelCurvature machineCurvature = new CustomPanel.CustomPanelCurvature();
			CustomPanel.CustomPanelCurvature buttonCurvature = new CustomPanel.CustomPanelCurvature();
			toolTip = new ToolTip(components);
			errorProvider = new ErrorProvider(components);
			contentPanel = new CustomPanel();
			favoritesButton = new CustomPanel();
			navigationPanel = new CustomPanel();
			backButton = new ImageButton();
			downloadButton = new CustomPanel();
			internetButton = new CustomPanel();
			machineButton = new CustomPanel();
			buttonPanel = new CustomPanel();
			btnSave = new Button();
			btnCancel = new Button();
			((ISupportInitialize)errorProvider).BeginInit();
			contentPanel.SuspendLayout();
			navigationPanel.SuspendLayout();
			buttonPanel.SuspendLayout();
			SuspendLayout();
			//
			// errorProvider
			//
			errorProvider.ContainerControl = this;
			//
			// contentPanel
			//
			contentPanel.BackColor = SystemColors.Window;
			contentPanel.BackColor2 = SystemColors.Window;
			contentPanel.BorderColor = SystemColors.WindowFrame;
			contentPanel.BorderStyle = BorderStyle.None;
			contentPanel.BorderWidth = 1;
			contentPanel.Controls.Add(favoritesButton);
			contentPanel.Controls.Add(navigationPanel);
			contentPanel.Controls.Add(downloadButton);
			contentPanel.Controls.Add(internetButton);
			contentPanel.Controls.Add(machineButton);
			contentCurvature.All = null;
			contentCurvature.Bottom = 0;
			contentCurvature.BottomLeft = 0;
			contentCurvature.BottomRight = 0;
			contentCurvature.Top = 20;
			contentCurvature.TopLeft = 20;
			contentCurvature.TopRight = 20;
			contentPanel.Curvature = contentCurvature;
			contentPanel.Dock = DockStyle.Fill;
			contentPanel.GradientDirection = LinearGradientMode.Horizontal;
			contentPanel.HeaderColor = Color.LightGray;
			contentPanel.HeaderColor2 = SystemColors.Window;
			contentPanel.HeaderFont = new Font("Arial", 8.25F, FontStyle.Bold);
			contentPanel.HeaderForeColor = SystemColors.WindowText;
			contentPanel.HeaderGradientDirection = LinearGradientMode.Vertical;
			contentPanel.HeaderHeight = 0;
			contentPanel.HeaderImage = null;
			contentPanel.HeaderVisible = false;
			contentPanel.Image = null;
			contentPanel.ImageLocation = new Point(4, 4);
			contentPanel.ImageSize = new Size(0, 0);
			contentPanel.Location = new Point(0, 0);
			contentPanel.Name = "contentPanel";
			contentPanel.ShadowColor = Color.Gray;
			contentPanel.ShadowThickness = 0;
			contentPanel.ShadowVisible = false;
			contentPanel.Size = new Size(715, 374);
			contentPanel.TabIndex = 2;
			contentPanel.TextLocation = new Point(0, 0);
			//
			// favoritesButton
			//
			favoritesButton.BackColor = SystemColors.Window;
			favoritesButton.BackColor2 = SystemColors.Window;
			favoritesButton.BorderColor = SystemColors.WindowFrame;
			favoritesButton.BorderStyle = BorderStyle.None;
			favoritesButton.BorderWidth = 1;
			favoritesButton.Cursor = Cursors.Hand;
			favoritesCurvature.All = 20;
			favoritesCurvature.Bottom = 20;
			favoritesCurvature.BottomLeft = 20;
			favoritesCurvature.BottomRight = 20;
			favoritesCurvature.Top = 20;
			favoritesCurvature.TopLeft = 20;
			favoritesCurvature.TopRight = 20;
			favoritesButton.Curvature = favoritesCurvature;
			favoritesButton.Font = new Font("Arial", 15.75F);
			favoritesButton.GradientDirection = LinearGradientMode.Horizontal;
			favoritesButton.HeaderColor = Color.LightGray;
			favoritesButton.HeaderColor2 = SystemColors.Window;
			favoritesButton.HeaderFont = new Font("Arial", 8.25F, FontStyle.Bold);
			favoritesButton.HeaderForeColor = SystemColors.WindowText;
			favoritesButton.HeaderGradientDirection = LinearGradientMode.Vertical;
			favoritesButton.HeaderHeight = 0;
			favoritesButton.HeaderImage = null;
			favoritesButton.HeaderVisible = false;
			favoritesButton.Image = Properties.Resources.favorites;
			favoritesButton.ImageLocation = new Point(12, 4);
			favoritesButton.ImageSize = new Size(48, 48);
			favoritesButton.Location = new Point(21, 237);
			favoritesButton.Name = "favoritesButton";
			favoritesButton.ShadowColor = Color.Gray;
			favoritesButton.ShadowThickness = 0;
			favoritesButton.ShadowVisible = false;
			favoritesButton.Size = new Size(461, 62);
			favoritesButton.TabIndex = 4;
			favoritesButton.Text = "My Favorite Advertisements";
			favoritesButton.TextLocation = new Point(64, 20);
			favoritesButton.Visible = false;
			favoritesButton.Click += OnFavoritesButtonClick;
			//
			// navigationPanel
			//
			navigationPanel.BackColor = Color.FromArgb(82, 183, 246);
			navigationPanel.BackColor2 = Color.FromArgb(1, 103, 204);
			navigationPanel.BorderColor = Color.Black;
			navigationPanel.BorderStyle = BorderStyle.FixedSingle;
			navigationPanel.Controls.Add(backButton);
			navigationCurvature.All = null;
			navigationCurvature.Bottom = 0;
			navigationCurvature.BottomLeft = 0;
			navigationCurvature.BottomRight = 0;
			navigationCurvature.Top = 20;
			navigationCurvature.TopLeft = 20;
			navigationCurvature.TopRight = 20;
			navigationPanel.Curvature = navigationCurvature;
			navigationPanel.Dock = DockStyle.Top;
			navigationPanel.GradientDirection = LinearGradientMode.Horizontal;
			navigationPanel.HeaderColor = Color.LightGray;
			navigationPanel.HeaderColor2 = SystemColors.Window;
			navigationPanel.HeaderFont = new Font("Arial", 8.25F, FontStyle.Bold);
			navigationPanel.HeaderForeColor = SystemColors.ControlText;
			navigationPanel.HeaderGradientDirection = LinearGradientMode.Vertical;
			navigationPanel.HeaderImage = null;
			navigationPanel.HeaderVisible = false;
			navigationPanel.Image = null;
			navigationPanel.ImageLocation = new Point(4, 4);
			navigationPanel.ImageSize = new Size(0, 0);
			navigationPanel.Location = new Point(0, 0);
			navigationPanel.Name = "navigationPanel";
			navigationPanel.ShadowColor = Color.Gray;
			navigationPanel.ShadowVisible = false;
			navigationPanel.Size = new Size(715, 37);
			navigationPanel.TabIndex = 3;
			navigationPanel.TextLocation = new Point(0, 0);
			//
			// backButton
			//
			backButton.Cursor = Cursors.Hand;
			backButton.DisabledImage = null;
			backButton.Font = new Font("Arial", 11.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
			backButton.ForeColor = Color.White;
			backButton.Image = Properties.Resources.navLeft;
			backButton.ImageAlign = ContentAlignment.MiddleLeft;
			backButton.Location = new Point(12, 3);
			backButton.MouseOverImage = null;
			backButton.Name = "backButton";
			backButton.Size = new Size(132, 32);
			backButton.TabIndex = 0;
			backButton.Text = "Back";
			backButton.TextAlign = ContentAlignment.MiddleCenter;
			backButton.Click += OnBackButtonClick;
			//
			// downloadButton
			//
			downloadButton.BackColor = SystemColors.Window;
			downloadButton.BackColor2 = SystemColors.Window;
			downloadButton.BorderColor = SystemColors.WindowFrame;
			downloadButton.BorderStyle = BorderStyle.None;
			downloadButton.BorderWidth = 1;
			downloadButton.Cursor = Cursors.Hand;
			downloadCurvature.All = 20;
			downloadCurvature.Bottom = 20;
			downloadCurvature.BottomLeft = 20;
			downloadCurvature.BottomRight = 20;
			downloadCurvature.Top = 20;
			downloadCurvature.TopLeft = 20;
			downloadCurvature.TopRight = 20;
			downloadButton.Curvature = downloadCurvature;
			downloadButton.Font = new Font("Arial", 15.75F);
			downloadButton.GradientDirection = LinearGradientMode.Horizontal;
			downloadButton.HeaderColor = Color.LightGray;
			downloadButton.HeaderColor2 = SystemColors.Window;
			downloadButton.HeaderFont = new Font("Arial", 8.25F, FontStyle.Bold);
			downloadButton.HeaderForeColor = SystemColors.WindowText;
			downloadButton.HeaderGradientDirection = LinearGradientMode.Vertical;
			downloadButton.HeaderHeight = 0;
			downloadButton.HeaderImage = null;
			downloadButton.HeaderVisible = false;
			downloadButton.Image = Properties.Resources.downloadSettings;
			downloadButton.ImageLocation = new Point(12, 4);
			downloadButton.ImageSize = new Size(48, 48);
			downloadButton.Location = new Point(21, 173);
			downloadButton.Name = "downloadButton";
			downloadButton.ShadowColor = Color.Gray;
			downloadButton.ShadowThickness = 0;
			downloadButton.ShadowVisible = false;
			downloadButton.Size = new Size(461, 62);
			downloadButton.TabIndex = 2;
			downloadButton.Text = "Change My Download Options";
			downloadButton.TextLocation = new Point(64, 20);
			downloadButton.Click += OnDownloadButtonClick;
			//
			// internetButton
			//
			internetButton.BackColor = SystemColors.Window;
			internetButton.BackColor2 = SystemColors.Window;
			internetButton.BorderColor = SystemColors.WindowFrame;
			internetButton.BorderStyle = BorderStyle.None;
			internetButton.BorderWidth = 1;
			internetButton.Cursor = Cursors.Hand;
			internetCurvature.All = 20;
			internetCurvature.Bottom = 20;
			internetCurvature.BottomLeft = 20;
			internetCurvature.BottomRight = 20;
			internetCurvature.Top = 20;
			internetCurvature.TopLeft = 20;
			internetCurvature.TopRight = 20;
			internetButton.Curvature = internetCurvature;
			internetButton.Font = new Font("Arial", 15.75F);
			internetButton.GradientDirection = LinearGradientMode.Horizontal;
			internetButton.HeaderColor = Color.LightGray;
			internetButton.HeaderColor2 = SystemColors.Window;
			internetButton.HeaderFont = new Font("Arial", 8.25F, FontStyle.Bold);
			internetButton.HeaderForeColor = SystemColors.WindowText;
			internetButton.HeaderGradientDirection = LinearGradientMode.Vertical;
			internetButton.HeaderHeight = 0;
			internetButton.HeaderImage = null;
			internetButton.HeaderVisible = false;
			internetButton.Image = Properties.Resources.internetSettings;
			internetButton.ImageLocation = new Point(12, 4);
			internetButton.ImageSize = new Size(48, 48);
			internetButton.Location = new Point(21, 109);
			internetButton.Name = "internetButton";
			internetButton.ShadowColor = Color.Gray;
			internetButton.ShadowThickness = 0;
			internetButton.ShadowVisible = false;
			internetButton.Size = new Size(461, 62);
			internetButton.TabIndex = 1;
			internetButton.Text = "Change My Proxy Settings";
			internetButton.TextLocation = new Point(64, 20);
			internetButton.Click += OnInternetButtonClick;
			//
			// machineButton
			//
			machineButton.BackColor = SystemColors.Window;
			machineButton.BackColor2 = SystemColors.Window;
			machineButton.BorderColor = SystemColors.WindowFrame;
			machineButton.BorderStyle = BorderStyle.None;
			machineButton.BorderWidth = 1;
			machineButton.Cursor = Cursors.Hand;
			machineCurvature.All = 20;
			machineCurvature.Bottom = 20;
			machineCurvature.BottomLeft = 20;
			machineCurvature.BottomRight = 20;
			machineCurvature.Top = 20;
			machineCurvature.TopLeft = 20;
			machineCurvature.TopRight = 20;
			machineButton.Curvature = machineCurvature;
			machineButton.Font = new Font("Arial", 15.75F);
			machineButton.GradientDirection = LinearGradientMode.Horizontal;
			machineButton.HeaderColor = Color.LightGray;
			machineButton.HeaderColor2 = SystemColors.Window;
			machineButton.HeaderFont = new Font("Arial", 8.25F, FontStyle.Bold);
			machineButton.HeaderForeColor = SystemColors.WindowText;
			machineButton.HeaderGradientDirection = LinearGradientMode.Vertical;
			machineButton.HeaderHeight = 0;
			machineButton.HeaderImage = null;
			machineButton.HeaderVisible = false;
			machineButton.Image = Properties.Resources.computer;
			machineButton.ImageLocation = new Point(12, 4);
			machineButton.ImageSize = new Size(48, 48);
			machineButton.Location = new Point(21, 45);
			machineButton.Name = "machineButton";
			machineButton.ShadowColor = Color.Gray;
			machineButton.ShadowThickness = 0;
			machineButton.ShadowVisible = false;
			machineButton.Size = new Size(461, 62);
			machineButton.TabIndex = 0;
			machineButton.Text = "Change My Machine";
			machineButton.TextLocation = new Point(64, 20);
			machineButton.Click += OnMachineButtonClick;
			//
			// buttonPanel
			//
			buttonPanel.BackColor = Color.White;
			buttonPanel.BackColor2 = Color.LightGray;
			buttonPanel.BorderColor = Color.Black;
			buttonPanel.BorderStyle = BorderStyle.FixedSingle;
			buttonPanel.Controls.Add(btnSave);
			buttonPanel.Controls.Add(btnCancel);
			buttonCurvature.All = null;
			buttonCurvature.Bottom = 20;
			buttonCurvature.BottomLeft = 20;
			buttonCurvature.BottomRight = 20;
			buttonCurvature.Top = 0;
			buttonCurvature.TopLeft = 0;
			buttonCurvature.TopRight = 0;
			buttonPanel.Curvature = buttonCurvature;
			buttonPanel.Dock = DockStyle.Bottom;
			buttonPanel.GradientDirection = LinearGradientMode.Horizontal;
			buttonPanel.HeaderColor = Color.LightGray;
			buttonPanel.HeaderColor2 = SystemColors.Window;
			buttonPanel.HeaderFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold);
			buttonPanel.HeaderForeColor = SystemColors.WindowText;
			buttonPanel.HeaderGradientDirection = LinearGradientMode.Vertical;
			buttonPanel.HeaderImage = null;
			buttonPanel.HeaderVisible = false;
			buttonPanel.Image = null;
			buttonPanel.ImageLocation = new Point(4, 4);
			buttonPanel.ImageSize = new Size(0, 0);
			buttonPanel.Location = new Point(0, 374);
			buttonPanel.Name = "buttonPanel";
			buttonPanel.ShadowColor = Color.Gray;
			buttonPanel.ShadowVisible = false;
			buttonPanel.Size = new Size(715, 48);
			buttonPanel.TabIndex = 1;
			buttonPanel.TextLocation = new Point(0, 0);
			buttonPanel.Visible = false;
			//
			// btnSave
			//
			btnSave.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			btnSave.FlatStyle = FlatStyle.System;
			btnSave.Font = new Font("Arial", 8.25F);
			btnSave.Location = new Point(519, 11);
			btnSave.Name = "btnSave";
			btnSave.Size = new Size(75, 27);
			btnSave.TabIndex = 1;
			btnSave.Text = "Save";
			btnSave.UseVisualStyleBackColor = true;
			btnSave.Click += OnSaveButtonClick;
			//
			// btnCancel
			//
			btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			btnCancel.FlatStyle = FlatStyle.System;
			btnCancel.Font = new Font("Arial", 8.25F);
			btnCancel.Location = new Point(603, 11);
			btnCancel.Name = "btnCancel";
			btnCancel.Size = new Size(75, 27);
			btnCancel.TabIndex = 2;
			btnCancel.Text = "Cancel";
			btnCancel.UseVisualStyleBackColor = true;
			btnCancel.Click += OnCancelButtonClick;
			//
			// SettingsPanel
			//
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			BackColor = Color.Transparent;
			Controls.Add(contentPanel);
			Controls.Add(buttonPanel);
			Name = "SettingsPanel";
			Size = new Size(715, 422);
			((ISupportInitialize)errorProvider).EndInit();
			contentPanel.ResumeLayout(false);
			navigationPanel.ResumeLayout(false);
			buttonPanel.ResumeLayout(false);
			ResumeLayout(false);
		}

		#endregion
	}
}
