namespace MiveTra.Core.Services
{
	/// <summary>
	/// The customer's settings, read from appconfig.json.
	/// </summary>
	public class AppConfig
	{
		public DataFeedSettings DataFeedSettings { get; set; }
		public NewsFeedSettings NewsFeedSettings { get; set; }
	}

	public class DataFeedSettings
	{
		public string BackendUrl { get; set; }
		public string ClientCode { get; set; }
		public string LiveUrl { get; set; }
		public string Sport { get; set; }
	}

	public class NewsFeedSettings
	{
		public string YouTubeChannelID { get; set; }
		/// <summary>
		/// The channel id is appended to this address.
		/// </summary>
		public string VideoFeedUrl { get; set; } = "https://www.youtube.com/feeds/videos.xml?channel_id=";
		public string NewsFeedUrl { get; set; }
	}
}
