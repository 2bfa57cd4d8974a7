/*
 * A news list layout whose selection handler opens a NewsDetailPage for the tapped RSSFeedItem.
 */
using CarouselView.FormsPlugin.Abstractions;
using System;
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
    public class NewsRSSFeedLayout : MiveTra.Core.Views.BaseStackLayout
    {
        public NewsRSSFeedLayout()
        {

        }

        private async void OnItemSelected(object sender, SelectedItemChangedEventArgs args)
        {
            var newsFeedItem = args.SelectedItem as RSSFeedItem;

            // Clearing the selection below raises the event again with a null item, and this early
            // return ends that second call.
            if (newsFeedItem == null)
            {
                return;
            }
            await this.Navigation.PushAsync(new NewsDetailPage(newsFeedItem));

            // Runs after the push completes, so the same item can be tapped again later.
            this.FindByName<ListView>("NewsListView").SelectedItem = null;
        }
    }
}
