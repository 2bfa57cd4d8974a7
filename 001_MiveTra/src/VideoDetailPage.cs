/*
 * A BasePage for one RSSFeedItem. The constructor makes the item its binding context, so bindings
 * on the page read from it.
 */
using MiveTra.Core.Views;
using Xamarin.Forms;
using MiveTra.Core.Services;
using MiveTra.Core.Helpers;
using MiveTra.Core.Models;

namespace MiveTra
{
	public class VideoDetailPage : BasePage
	{
		public VideoDetailPage(RSSFeedItem videoItem) : base(false)
		{
			this.BindingContext = videoItem;
		}
	}

}
