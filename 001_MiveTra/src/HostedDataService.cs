/*
 * Loads competition data from a backend as JSON over HTTP and keeps each result in Akavache's
 * UserAccount cache, with an expiry chosen per kind of data. Each public getter passes a cache key
 * built from the current Settings values and a fetch delegate to GetOrFetchObject. Most delegates
 * go through ExecuteRequestOnClient on the main client, while the other-matches and live-match
 * delegates call the live client directly. Settings.CurrentComp is shared state: it is read once
 * by the constructor for the base address and at each call for keys, and GetTeams and
 * GetCompLeaders overwrite it from responses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Akavache;
using MiveTra.Core.Services;
using Newtonsoft.Json;
using Xamarin.Forms;
using Plugin.Connectivity;
using System.Reactive.Linq;

namespace MiveTra
{
	/// <summary>
	/// The fetch delegates run only when the key is missing or expired, so forceRefresh has no
	/// effect while a cached value is still valid.
	/// </summary>
	public class HostedDataService
	{
		/// <summary>
		/// Holds "json=1&amp;lang=" plus the two-letter language code, and starts the query of
		/// every request sent on the main client.
		/// </summary>
		readonly string formatAndLanguageParameter;
		readonly HttpClient client;
		readonly HttpClient liveClient;
		/// <summary>
		/// Unknown members and null values are skipped, and every deserialization error is marked
		/// handled, so bad JSON gives back a partly filled object or null instead of throwing.
		/// </summary>
		readonly JsonSerializerSettings jsonHandler;

		public HostedDataService()
		{
			var app = DependencyService.Get<IAppConfigService>();

			// With CurrentComp "123" the base becomes BackendUrl + ClientCode +
			// "/competition/123/". It is fixed here, so a later change to CurrentComp alters cache
			// keys but not the request base.
			var path = "";
			if (Settings.CurrentComp.Length > 0)
			{
				path = "competition/" + Settings.CurrentComp + "/";
			}
            
			client = new HttpClient(new CustomHttpClientHandler())
			{
				Timeout = TimeSpan.FromSeconds(30),
				BaseAddress = new Uri(app.Config.DataFeedSettings.BackendUrl + app.Config.DataFeedSettings.ClientCode + "/" + path),
			};

			// No timeout is set here, so this client keeps the HttpClient default instead of the
			// 30 seconds used for the main client. With no live URL set it has no base address, and
			// only the live requests fail.
			liveClient = new HttpClient(new CustomHttpClientHandler())
			{
				BaseAddress = string.IsNullOrEmpty(app.Config.DataFeedSettings.LiveUrl) ? null : new Uri(app.Config.DataFeedSettings.LiveUrl),
			};
			liveClient.DefaultRequestHeaders.TryAddWithoutValidation("User-Agent", "Mozilla/5.0 (Windows NT 6.2; WOW64; rv:19.0) Gecko/20100101 Firefox/19.0");

			jsonHandler = new JsonSerializerSettings
			{
				NullValueHandling = NullValueHandling.Ignore,
				MissingMemberHandling = MissingMemberHandling.Ignore,
				Error = (sender, args) => { args.ErrorContext.Handled = true; }
			};

			var locale = DependencyService.Get<ILocalize>();
			var ci = locale.GetCurrentCultureInfo();
			var lang = ci.TwoLetterISOLanguageName;

			// With an English culture this yields "json=1&lang=en".
			formatAndLanguageParameter = "json=1&lang=" + lang;
		}


		public async Task<StandingsObject> GetStandings(bool forceRefresh = false)
		{
			// The key covers comp, pool, phase, round and match type, so each combination gets its
			// own entry, kept for 10 minutes. Round is in the key but not in the query parameters.
			var standings = BlobCache.UserAccount.GetOrFetchObject("competition_standings_" + Settings.CurrentComp + "_" + Settings.CurrentPool + "_" + Settings.CurrentPhase + "_" + Settings.CurrentRound + "_" + Settings.CurrentMatchType, async () =>
			{
				var parameters = "phaseName=" + Settings.CurrentPhase + "&matchType=" + Settings.CurrentMatchType + "&poolNumber=" + Settings.CurrentPool;
				var data = await ExecuteRequestOnClient<StandingsObject>(forceRefresh, "standings", parameters);
				// A null result is replaced with an empty object, so the cache stores an empty
				// object rather than null.
				return data ?? new StandingsObject();
			}, DateTimeOffset.Now.AddMinutes(10));

			return await standings;
		}

		public async Task<Roster> GetRoster(string teamId, bool forceRefresh = false)
		{
			var rosterObject = BlobCache.UserAccount.GetOrFetchObject("team_"+ teamId + "_roster", async () =>
			{
				var data = await ExecuteRequestOnClient<Roster>(forceRefresh, $"team/{teamId}/roster");
				return data ?? new Roster();
			}, DateTimeOffset.Now.AddMinutes(10));

			return await rosterObject;
		}

		/// <summary>
		/// The key also includes the date, and the entry expires after one minute, the shortest of
		/// the schedule-style data.
		/// </summary>
		public async Task<Matches> GetMatches(bool forceRefresh = false)
		{
			var matches = BlobCache.UserAccount.GetOrFetchObject("competition_matches_" + Settings.CurrentComp + "_" + Settings.CurrentPool + "_" + Settings.CurrentPhase + "_" + Settings.CurrentRound + "_" + Settings.CurrentMatchType + "_" + Settings.CurrentDate, async () =>
			{
				var parameters = "roundNumber=" + Settings.CurrentRound + "&phaseName=" + Settings.CurrentPhase + "&matchType=" + Settings.CurrentMatchType + "&poolNumber=" + Settings.CurrentPool;
				// The date filter is sent only when a date is set; an empty date still goes into
				// the key as a trailing "_".
				if (Settings.CurrentDate != "")
				{
					parameters += "&dateFilter=" + Settings.CurrentDate;
				}
				var data = await ExecuteRequestOnClient<Matches>(forceRefresh, "schedule", parameters);
				return data ?? new Matches();
			}, DateTimeOffset.Now.AddMinutes(1));

			return await matches;
		}

		/// <summary>
		/// Unlike the main-client getters, this does not throw when no refresh is asked for or the
		/// device is offline. It returns an empty collection, and that empty collection is cached
		/// for one minute.
		/// </summary>
		public async Task<ObservableRangeCollection<OtherMatches>> GetOtherMatches(bool forceRefresh = false)
		{
			var otherMatches = BlobCache.UserAccount.GetOrFetchObject("other_matches_" + Settings.CurrentComp, async () =>
			{
				var otherMatchesObject = new ObservableRangeCollection<OtherMatches>();
				if (forceRefresh && CrossConnectivity.Current.IsConnected)
				{
					try
					{

						string otherMatchesString = await liveClient.GetStringAsync("competition/" + Settings.CurrentComp + ".json");

						// Deserialization runs on a thread-pool thread through Task.Run.
						otherMatchesObject = await Task.Run(() => JsonConvert.DeserializeObject<ObservableRangeCollection<OtherMatches>>(otherMatchesString, jsonHandler));

					}
					catch(Exception ex)
					{
						// A failure with exactly this message makes the result null, and that null
						// is cached. Any other failure leaves the empty collection as the result.
						if(ex.Message == "404 (Not Found)")
						{
							otherMatchesObject = null;
						}
					}
				}

				return otherMatchesObject;
			}, DateTimeOffset.Now.AddMinutes(1));
			return await otherMatches;
		}

		public async Task<MatchPreview> GetMatchPreview(string matchId, bool forceRefresh = false)
		{
			var preview = BlobCache.UserAccount.GetOrFetchObject("match_preview_" + matchId, async () =>
			{
				var data = await ExecuteRequestOnClient<MatchPreview>(forceRefresh, $"match/{matchId}/preview");
				var clean = data ?? new MatchPreview();
				var cleanLeaders = new List<List<LeaderDetails>>();
				// Drops leader entries whose value is "0", null or empty, but keeps every inner
				// list. For example, values "3", "0" and "" reduce to just "3".
				foreach (var innerList in clean.leaderData)
				{
					cleanLeaders.Add(innerList.Where(a => a.value != "0" && !String.IsNullOrEmpty(a.value)).ToList());
				}
				clean.leaderData = cleanLeaders;
				return clean;
			}, DateTimeOffset.Now.AddMinutes(60));

			return await preview;
		}

		/// <summary>
		/// Uses the same leader filtering as the preview but expires after one minute instead of
		/// 60.
		/// </summary>
		public async Task<MatchSummary> GetMatchSummary(string matchId, bool forceRefresh = false)
		{
			var summary = BlobCache.UserAccount.GetOrFetchObject("match_summary_" + matchId, async () =>
			{
				var data = await ExecuteRequestOnClient<MatchSummary>(forceRefresh, $"match/{matchId}/summary");
				var clean = data ?? new MatchSummary();
				var cleanLeaders = new List<List<LeaderDetails>>();
				foreach (var innerList in clean.leaderData)
				{
					cleanLeaders.Add(innerList.Where(a => a.value != "0" && !String.IsNullOrEmpty(a.value)).ToList());
				}
				clean.leaderData = cleanLeaders;
				return clean;
			}, DateTimeOffset.Now.AddMinutes(1));

			return await summary;
		}

		public async Task<MatchBoxscore> GetMatchBoxscore(string matchId, bool forceRefresh = false)
		{
			var boxscore = BlobCache.UserAccount.GetOrFetchObject("match_boxscore_" + matchId, async () =>
			{
				var data = await ExecuteRequestOnClient<MatchBoxscore>(forceRefresh, $"match/{matchId}/boxscore");
				if (data == null)
				{
					return new MatchBoxscore();
				}
				// Sorts players so starters come first (true sorts above false when descending),
				// then by position rank, then by numeric shirt number. For example, starters with
				// shirts "10" and "9" at the same position end up in the order "9", "10".
				data.boxscoreteam_awayteam = data.boxscoreteam_awayteam.OrderByDescending(x => x.isStarter).ThenBy(x => x.playingPosition, new PlayingPositionComparer()).ThenBy(x => x.shirtNumber, new ShirtNumberComparer()).ToList();
				data.boxscoreteam_hometeam = data.boxscoreteam_hometeam.OrderByDescending(x => x.isStarter).ThenBy(x => x.playingPosition, new PlayingPositionComparer()).ThenBy(x => x.shirtNumber, new ShirtNumberComparer()).ToList();

				data.boxscore_awayteam = data.boxscore_awayteam.OrderByDescending(x => x.isStarter).ThenBy(x => x.playingPosition, new PlayingPositionComparer()).ThenBy(x => x.shirtNumber, new ShirtNumberComparer()).ToList();
				data.boxscore_hometeam = data.boxscore_hometeam.OrderByDescending(x => x.isStarter).ThenBy(x => x.playingPosition, new PlayingPositionComparer()).ThenBy(x => x.shirtNumber, new ShirtNumberComparer()).ToList();
				return data;
			}, DateTimeOffset.Now.AddMinutes(60));

			return await boxscore;
		}

		/// <summary>
		/// Ranks goalkeeper, defender, midfielder, then forward. Any other position sorts after
		/// these four and compares equal to other unknown positions, so those players are then
		/// ordered by shirt number alone.
		/// </summary>
		private class PlayingPositionComparer : Comparer<string>
		{
			// Create a dictionary with your order.
			private static Dictionary<string, int> _boxscorePlayerPositionsOrder = new Dictionary<string, int> {
				{ "GOALKEEPER", 0 },
				{ "DEFENDER", 1 },
				{ "MIDFIELDER", 2 },
				{ "FORWARD", 3 }
			};

			// Implement the Compare method.
			public override int Compare(string x, string y)
			{
				int xOrder, yOrder;
				bool xFound = _boxscorePlayerPositionsOrder.TryGetValue(x, out xOrder),
					 yFound = _boxscorePlayerPositionsOrder.TryGetValue(y, out yOrder);
				if (xFound)
				{
					if (yFound)
						return xOrder.CompareTo(yOrder);
					else
						return -1;
				}
				else
				{
					if (yFound)
						return 1;
					else
						return 0;
				}
			}
		}

		private class ShirtNumberComparer : Comparer<string>
		{
			public override int Compare(string x, string y)
			{
				int xOrder, yOrder;
				// Numbers compare as integers, so "7" comes before "12", where a plain string
				// comparison would put "12" first. Non-numeric or null values sort after all
				// numbers.
				bool xFound = int.TryParse(x, out xOrder),
					 yFound = int.TryParse(y, out yOrder);
				if (xFound)
				{
					if (yFound)
						return xOrder.CompareTo(yOrder);
					else
						return -1;
				}
				else
				{
					if (yFound)
						return 1;
					else
						return 0;
				}
			}
		}

		public async Task<PlayByPlay> GetMatchPlays(string matchId, bool forceRefresh = false)
		{
			var plays = BlobCache.UserAccount.GetOrFetchObject("match_plays_" + matchId, async () =>
			{
				var data = await ExecuteRequestOnClient<PlayByPlay>(forceRefresh, $"match/{matchId}/playbyplay");
				return data ?? new PlayByPlay();
			}, DateTimeOffset.Now.AddMinutes(60));

			return await plays;
		}



		/// <summary>
		/// Team lists are cached for 600 minutes, which is ten hours.
		/// </summary>
		public async Task<Teams> GetTeams(bool forceRefresh = false)
		{
			var teams = BlobCache.UserAccount.GetOrFetchObject("teamslist_" + Settings.CurrentComp, async () =>
			{

				var data = await ExecuteRequestOnClient<Teams>(forceRefresh, "teams");
				if (data == null)
				{
					return new Teams();
				}
				// The key was built from CurrentComp before this write. If the response names
				// another competition, the next call uses a different key and misses this entry.
				Settings.CurrentComp = data.competitionId;
				return data;
			}, DateTimeOffset.Now.AddMinutes(600));

			return await teams;
		}


		public async Task<CompLeaders> GetCompLeaders(bool forceRefresh = false)
		{
			var compLeaders = BlobCache.UserAccount.GetOrFetchObject("compLeaders" + Settings.CurrentComp, async () =>
			{
				var data = await ExecuteRequestOnClient<CompLeaders>(forceRefresh, "leaders");
				if (data == null)
				{
					return new CompLeaders();
				}
				// You must set comp id from data response by defautlt or else call fails to return next time (because of request filtering via CompId)
				Settings.CurrentComp = data.competitionId;

				// The same filter as the match leaders removes zero and empty values from the
				// yellow-card, red-card and goal lists.
				if (data?.leaders?.sYellowCards != null)
				{
					data.leaders.sYellowCards = data.leaders.sYellowCards.Where(a => a.value != "0" && !String.IsNullOrEmpty(a.value)).ToList();
				}
				if (data?.leaders?.sRedCards != null)
				{
					data.leaders.sRedCards = data.leaders.sRedCards.Where(a => a.value != "0" && !String.IsNullOrEmpty(a.value)).ToList();
				}
				if (data?.leaders?.sGoals != null)
				{
					data.leaders.sGoals = data.leaders.sGoals.Where(a => a.value != "0" && !String.IsNullOrEmpty(a.value)).ToList();
				}

				return data;
			}, DateTimeOffset.Now.AddMinutes(60));

			return await compLeaders;
		}

        /// <summary>
        /// There is no forceRefresh parameter here. A cache miss while online always fetches, and
        /// the entry lasts 45 seconds. Errors from GetStringAsync are not caught and reach the
        /// caller.
        /// </summary>
        public async Task<LiveMatch> GetLiveMatch(string matchId)
        {
            var live = BlobCache.UserAccount.GetOrFetchObject("match_live_" + matchId, async () =>
            {
                var liveMatch = new LiveMatch();

                // When offline, an empty LiveMatch is returned and cached for 45 seconds.
                if (CrossConnectivity.Current.IsConnected)
                {
                    string matchString = await liveClient.GetStringAsync(matchId + "/data.json");
                    // The replacements must run in this order. The "1":[ and "2":[ arrays become
                    // team1 and team2 first, so the later single-token replacements no longer
                    // match them. Every remaining quoted "1" to "5" is then renamed, so
                    // {"1":[{"1":5}]} becomes {"team1":[{"a1":5}]}.
                    liveMatch = JsonConvert.DeserializeObject<LiveMatch>(
                        matchString
                        .Replace("\"1\":[", "\"team1\":[")
                        .Replace("\"2\":[", "\"team2\":[")
                        .Replace("\"1\"", "\"a1\"")
                        .Replace("\"2\"", "\"b2\"")
                        .Replace("\"3\"", "\"c3\"")
                        .Replace("\"4\"", "\"d4\"")
                        .Replace("\"5\"", "\"e5\""), jsonHandler);
                }

                return liveMatch;
            }, DateTimeOffset.Now.AddSeconds(45));
            return await live;
        }
        

		/// <summary>
		/// Performs a network call only when a refresh is asked for and the device is online;
		/// otherwise throws, so the cache stores nothing and a later refresh fetches.
		/// </summary>
		private async Task<T> ExecuteRequestOnClient<T>(bool forceRefresh, string route, string parameters = null)
		{
			if (forceRefresh && CrossConnectivity.Current.IsConnected)
			{
				// For example, "schedule" with parameters "roundNumber=2" becomes
				// "schedule?json=1&lang=en&roundNumber=2", resolved against the client's base
				// address.
				var uri = route + "?" + formatAndLanguageParameter;

				if (!string.IsNullOrEmpty(parameters))
				{
					uri += "&" + parameters;
				}

				// GetStringAsync throws on a non-success status, and the exception passes out
				// through the cache to the awaiting getter.
				var responseJson = await client.GetStringAsync(uri);

				// A body of "null" or an error handled by jsonHandler can give null here; the
				// callers replace null with an empty object.
				var item = JsonConvert.DeserializeObject<T>(responseJson, jsonHandler);

				return item;
			}
			throw new HttpRequestException("No refresh asked or no connection");
		}

		/// <summary>
		/// Returns the competition names in the same order as filter.competitions, so list
		/// positions match those used by GetFilterCompsSelected.
		/// </summary>
		public List<string> GetFilterComps(Core.FilterLists filter)
		{
			var comps = new List<string>();

			foreach (var item in filter.competitions)
			{
				comps.Add(item.name);
			}

			return comps;
		}

		/// <summary>
		/// Returns the index of the last competition whose id equals compID. When nothing matches
		/// it returns 0, which looks the same as a match on the first entry.
		/// </summary>
		public int GetFilterCompsSelected(Core.FilterLists filter, string compID)
		{
			int selectedIndex = 0;
			int index = 0;

			foreach (var item in filter.competitions)
			{
				// compID is parsed on each pass of the loop, so with an empty competition list it
				// is never parsed, while a non-numeric value throws on the first item.
				if(int.Parse(compID) == item.competitionId)
				{
					selectedIndex = index;
				}
				index += 1;
			}
			return selectedIndex;

		}
	}
}
