using MiveTra.Core.Views;

namespace MiveTra
{
	/// <summary>
	/// The News tab: the channel's videos and the news feed, loaded when the tab is first shown.
	/// </summary>
	public class NewsListPage : BasePage
	{
		public NewsListPage() : base(true)
		{
			BindingContext = new FeedViewModel();
		}
	}
}
