namespace MiveTra
{
	/// <summary>
	/// A video or news item; for videos Link holds the video id.
	/// </summary>
	public class RSSFeedItem
	{
		public int Id { get; set; }
		public string Title { get; set; }
		public string Description { get; set; }
		public string Link { get; set; }
		public string PublishDate { get; set; }
		public string Image { get; set; }
	}
}
