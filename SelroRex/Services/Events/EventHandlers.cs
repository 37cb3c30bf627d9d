namespace SelroRex.Services.Events
{
	/// <summary>Handles the end of ValidateRegistrationKey.</summary>
	public delegate void ValidateRegistrationKeyCompleteEventHandler(object sender, ValidateRegistrationKeyCompleteEventArgs e);

	/// <summary>Handles the end of ValidateDownloadCount.</summary>
	public delegate void ValidateDownloadCountCompleteEventHandler(object sender, ValidateDownloadCountCompleteEventArgs e);

	/// <summary>Handles the end of MarkDownloadComplete.</summary>
	public delegate void DownloadCompleteEventHandler(object sender, DownloadCompleteEventArgs e);

	/// <summary>Handles the end of WriteLogEntry.</summary>
	public delegate void WriteLogEntryCompleteEventHandler(object sender, WriteLogEntryCompleteEventArgs e);

	/// <summary>Handles the end of FacebookConnect.</summary>
	public delegate void FacebookConnectCompleteEventHandler(object sender, FacebookConnectCompleteEventArgs e);

	/// <summary>Handles the end of AuthenticateUser.</summary>
	public delegate void AuthenticateUserCompleteEventHandler(object sender, AuthenticateUserCompleteEventArgs e);
}
