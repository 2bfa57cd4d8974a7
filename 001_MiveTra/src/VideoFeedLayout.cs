using CarouselView.FormsPlugin.Abstractions;
using System.Net.Http;
using System.Reactive.Linq;
using Akavache;
using Plugin.Connectivity;
using Xamarin.Forms;
using Plugin.Settings;
using MiveTra.Core.Helpers;
using MiveTra.Core.Models;
using MiveTra.Core.Services;
using MiveTra.Core.Views;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MiveTra
{
	/// <summary>
	/// The channel's videos; a tapped video opens its detail page.
	/// </summary>
	public class VideoFeedLayout : MiveTra.Core.Views.BaseStackLayout
	{
		public VideoFeedLayout ()
		{
			
		}

		/// <summary>
		/// Opens the detail page for a tapped video, then clears the selection so the same video
		/// can be tapped again.
		/// </summary>
		private async void OnItemSelected(object sender, SelectedItemChangedEventArgs args)
		{
			var videoFeedItem = args.SelectedItem as RSSFeedItem;

			if (videoFeedItem == null)
			{
				return;
			}
			await this.Navigation.PushAsync(new VideoDetailPage(videoFeedItem));

			this.FindByName<ListView>("VideoListView").SelectedItem = null;
		}
	}
}
