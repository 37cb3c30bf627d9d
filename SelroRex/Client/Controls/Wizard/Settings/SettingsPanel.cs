using System;
using System.Windows.Forms;
using SelroRex.Client.Utility;
using SelroRex.Library;
using SyteVia.Common.Windows.UI.Wizard;

namespace SelroRex.Client.Controls.Wizard.Settings
{
	/// <summary>
	/// Base of the pages of the settings panel: a page shows a copy of the user settings in its input controls
	/// (<see cref="UserSettings"/>), reports their changes (<see cref="SettingsChanged"/>, through a
	/// <see cref="ControlStateTracker"/>) and writes them into the settings to be saved (<see cref="ValidateSettings"/>).
	/// </summary>
	internal class SettingsPanel : UserControl
	{
		#region ...Fields...

		private Wizard.SettingsPanel	_owner;
		private CalnelioUserSettings	_userSettings;
		private ControlStateTracker		_stateTracker;
		private bool					_isLoading;

		#endregion

		#region ...Constructors...

		/// <summary>
		/// Initializes a new page of the settings panel.
		/// </summary>
		/// <param name="owner">The settings panel showing the page.</param>
		public SettingsPanel(Wizard.SettingsPanel owner)
		{
			_owner = owner;
		}

		#endregion

		#region ...Events...

		/// <summary>
		/// Raised when the user changes a setting on the page.
		/// </summary>
		public event EventHandler SettingsChanged;

		#endregion

		#region ...Properties...

		/// <summary>
		/// Gets whether every setting the page needs has been entered.
		/// </summary>
		public virtual bool AllSettingsEntered
		{
			// By default a page never blocks moving back from the settings panel.
			get { return true; }
		}

		/// <summary>
		/// Sets the user settings the page shows; its controls are loaded from them.
		/// </summary>
		public CalnelioUserSettings UserSettings
		{
			set
			{
				_userSettings = value;
				// Every assignment reloads the controls and resets change tracking, so the loaded
				// values count as unchanged.
				LoadValues(LoadSettings);
			}
		}

		#endregion

		#region ...Methods...

		/// <summary>
		/// Starts tracking the changes of the page's input controls.
		/// </summary>
		public virtual void Initialize()
		{
			// Must run before UserSettings is first set, or that first load is not followed by a
			// tracker reset.
			_stateTracker = new ControlStateTracker(this);
			_stateTracker.StateChanged += OnStateChanged;
		}

		/// <summary>
		/// Checks the page's settings and writes them into the user settings to be saved.
		/// </summary>
		/// <param name="userSettings">The user settings to be saved.</param>
		/// <returns><c>false</c> when a setting is refused.</returns>
		public virtual bool ValidateSettings(CalnelioUserSettings userSettings)
		{
			return true;
		}

		/// <summary>
		/// Asks the page whether it may be left.
		/// </summary>
		public virtual bool QueryNavigateFrom(NavigateFromReasons reason)
		{
			return true;
		}

		/// <summary>
		/// Finishes the page's pending work before its settings are saved.
		/// </summary>
		/// <returns><c>false</c> when the settings cannot be saved yet.</returns>
		public virtual bool QueueProcessingUpdate()
		{
			return true;
		}

		#endregion

		#region ...Functions...

		/// <summary>Gets the controller.</summary>
		protected ClientWizardController Host()
		{
			return _owner.Host();
		}

		/// <summary>Gets the user settings the page shows.</summary>
		protected CalnelioUserSettings GetUserSettings()
		{
			return _userSettings;
		}

		/// <summary>
		/// Loads the page's controls from <see cref="GetUserSettings"/>.
		/// </summary>
		protected virtual void LoadSettings()
		{}

		/// <summary>
		/// Fills the page's controls without reporting a change; their values are then the unchanged ones.
		/// </summary>
		/// <param name="load">What fills the controls.</param>
		protected void LoadValues(Action load)
		{
			_isLoading = true;

			try
			{
				load();
			}
			finally
			{
				// Cleared even when loading throws; the tracker is then not reset, as the
				// exception passes on.
				_isLoading = false;
			}

			// Null until Initialize has run, and then there is nothing to reset.
			if (_stateTracker != null)
				_stateTracker.Reset();
		}

		private void OnStateChanged(object sender, EventArgs e)
		{
			// Changes made while loading are not reported, nor state changes while the tracker
			// reports no changes.
			if (_isLoading || _stateTracker.HasChanges == false)
				return;

			if (SettingsChanged != null)
				SettingsChanged(this, EventArgs.Empty);
		}

		#endregion
	}
}
