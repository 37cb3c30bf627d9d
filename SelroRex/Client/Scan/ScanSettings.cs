namespace SelroRex.Client.Scan
{
	internal class ScanSettings
	{
		/// <summary>
		/// Title, notes and filter start as null, because the constructor sets none of them.
		/// </summary>
		private string title;

		private string notes;

		private string target;

		private string filter;

		/// <summary>
		/// A new instance starts enabled until a caller clears this flag.
		/// </summary>
		private bool enabled = true;

		public ScanSettings(string target)
		{
			this.target = target;
		}

		public string Title
		{
			get { return this.title; }
			set { this.title = value; }
		}

		public string Notes
		{
			get { return this.notes; }
			set { this.notes = value; }
		}

		public bool Enabled
		{
			get { return this.enabled; }
			set { this.enabled = value; }
		}

		/// <summary>
		/// This property has no setter, so the target passed to the constructor stays fixed for the
		/// instance.
		/// </summary>
		public string Target
		{
			get { return this.target; }
		}

		public string Filter
		{
			get { return this.filter; }
			set { this.filter = value; }
		}
	}
}
