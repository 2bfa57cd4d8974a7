/*
 * Loads a video feed and a news feed for display, serving each from a local cache for up to two
 * hours before fetching it again over HTTP. A load request runs the base behaviour and then starts
 * ExecuteLoadVideosCommand, which fetches and parses the video Atom feed, then the news RSS feed.
 * Each feed goes through GetFeed, which uses ReturnFeed only on a cache miss, and is then parsed
 * on a worker thread into RSSFeedItem lists. The two bound collections are replaced whole, and any
 * failure along the way ends the load with a single "message" alert.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using System.Net.Http;
using MiveTra.Core.Services;
using Akavache;
using System.Reactive.Linq;
using MiveTra.Core.Helpers;
using System.Xml.Linq;
using Plugin.Connectivity;


namespace MiveTra
{
    public class FeedViewModel : BaseViewModel
    {
        /// <summary>
        /// Set once in the constructor; its Config.NewsFeedSettings supplies both feed URLs and the
        /// channel ID read on every load.
        /// </summary>
        IAppConfigService AppConfigService;

        public FeedViewModel()
        {
            AppConfigService = DependencyService.Get<IAppConfigService>();
            Title = "LatestNews".Translate();
            FeedItems = new ObservableRangeCollection<RSSFeedItem>();
            VideoFeedItems = new ObservableRangeCollection<RSSFeedItem>();
        }

        public ObservableRangeCollection<RSSFeedItem> FeedItems { get; set; }
        public ObservableRangeCollection<RSSFeedItem> VideoFeedItems { get; set; }
        
        protected override void LoadDataCommandBehaviour(object obj)
        {
            base.LoadDataCommandBehaviour(obj);
            // The returned task is not awaited, so this method returns before the videos and news
            // load; failures are reported inside ExecuteLoadVideosCommand.
            ExecuteLoadVideosCommand();
        }

        async Task ExecuteLoadVideosCommand()
        {
            try
            {

                // Plain concatenation with no separator, so VideoFeedUrl must already end with
                // whatever text has to come before the channel ID.
                string ytUrl = AppConfigService.Config.NewsFeedSettings.VideoFeedUrl + AppConfigService.Config.NewsFeedSettings.YouTubeChannelID;
                // Videos are loaded before news inside one try block, so if the video fetch or
                // parse throws, the news feed is not requested on that load.
                string ytRss = await GetFeed(ytUrl, "ytFeed");

                var ytFeed = await ParseYTFeed(ytRss);

                // ReplaceRange swaps the whole contents in one step rather than appending to the
                // previous load.
                VideoFeedItems.ReplaceRange(ytFeed);

                string newsRss = await GetFeed(AppConfigService.Config.NewsFeedSettings.NewsFeedUrl, "newsFeed");

                FeedItems.ReplaceRange(await ParseRSSFeed(newsRss));
            }
            catch (Exception)
            {
                // Subscribers listening for the "message" key show this alert; the exception
                // itself is dropped.
                MessagingCenter.Send(new MessagingCenterAlert
                {
                    Title = "Error",
                    Message = "Unable to load items.",
                    Cancel = "OK"
                }, "message");
            }
        }

        public async Task<string> GetFeed(string rssFeed, string cacheKey)
        {
            // Returns the cached string under "rssFeed_" plus the key (for example
            // "rssFeed_ytFeed") when one is stored and unexpired. Otherwise it runs ReturnFeed and
            // stores the result with an absolute expiry 120 minutes after this call.
            return await BlobCache.UserAccount.GetOrFetchObject("rssFeed_" + cacheKey, async () =>
            {
                return await ReturnFeed(rssFeed);
            }, DateTimeOffset.Now.AddMinutes(120));
        }

        public async Task<string> ReturnFeed(string rssFeed)
        {
            // With no connection this throws, so GetFeed caches nothing and the next load fetches
            // again.
            string data = "";
            if (CrossConnectivity.Current.IsConnected)
            {
                // A new client per fetch, disposed by the using declaration when the method
                // returns.
                using var httpClient = new HttpClient();
                httpClient.DefaultRequestHeaders.TryAddWithoutValidation("User-Agent", "Mozilla/5.0 (Windows NT 6.2; WOW64; rv:19.0) Gecko/20100101 Firefox/19.0");
                // GetStringAsync throws on a non-success status, so a failed fetch is never
                // cached.
                data = await httpClient.GetStringAsync(rssFeed);
            }
            else
            {
                throw new HttpRequestException("No connection");
            }
            return data;
        }
       
  
        private async Task<List<RSSFeedItem>> ParseYTFeed(string ytRss)
        {
            // YouTube's feed is Atom, so entries are matched in the Atom namespace, with the media
            // and yt extensions in their own namespaces.
            XNamespace ns = "http://www.w3.org/2005/Atom";
            XNamespace media = "http://search.yahoo.com/mrss/";
            XNamespace yt = "http://www.youtube.com/xml/schemas/2015";

            return await Task.Run(() =>
            {
                var responseXml = XDocument.Parse(ytRss);

                // The counter is captured by the deferred query, so ids are given 0, 1, 2… in
                // document order only when ToList enumerates it.
                int id = 0;
                var rssFeedItems = from item in responseXml.Descendants(ns + "entry")
                                   select new RSSFeedItem()
                                   {
                                       // Link holds the bare video id, not a URL. An entry without
                                       // media:group or its thumbnail throws a
                                       // NullReferenceException here, which the caller catches and
                                       // reports.
                                       Id = id++,
                                       Title = (string)item.Element(ns + "title"),
                                       Description = (string)item.Element(media + "group").Element(media + "description"),
                                       Link = (string)item.Element(yt + "videoId"),
                                       PublishDate = (string)item.Element(ns + "published"),
                                       Image = (string)item.Element(media + "group").Element(media + "thumbnail").Attribute("url"),
                                   };
                return rssFeedItems.ToList();
            });
        }

        /// <summary>
        /// Reads an RSS 2.0 channel's items; the image is the item's enclosure, when it has one.
        /// </summary>
        private async Task<List<RSSFeedItem>> ParseRSSFeed(string rss)
        {
            return await Task.Run(() =>
            {
                int id = 0;
                // Items are matched without a namespace, as RSS 2.0 uses none. A missing element
                // or attribute cast to string gives null rather than throwing, and the ?. makes a
                // missing enclosure give a null Image.
                return XDocument.Parse(rss).Descendants("item").Select(item => new RSSFeedItem()
                {
                    Id = id++,
                    Title = (string)item.Element("title"),
                    Description = (string)item.Element("description"),
                    Link = (string)item.Element("link"),
                    PublishDate = (string)item.Element("pubDate"),
                    Image = (string)item.Element("enclosure")?.Attribute("url"),
                }).ToList();
            });
        }


    }
}
