namespace MiveTra
{
	/// <summary>
	/// An alert the app sends as "message"; the platform shows it as a dialog.
	/// </summary>
	public class MessagingCenterAlert
	{
		public string Title { get; set; }
		public string Message { get; set; }
		public string Cancel { get; set; }
	}
}
