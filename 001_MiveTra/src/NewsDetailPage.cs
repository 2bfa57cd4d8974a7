using MiveTra.Core.Views;

namespace MiveTra
{
	public class NewsDetailPage : BasePage
	{
		/// <summary>
		/// The news item becomes the binding context, so page bindings resolve against its fields.
		/// </summary>
		public NewsDetailPage(RSSFeedItem newsItem) : base(false)
		{
			this.BindingContext = newsItem;
		}
	}
}
