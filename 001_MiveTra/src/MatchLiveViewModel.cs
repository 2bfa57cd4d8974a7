/*
 * Loads the live state of one match and turns it into the clock, a period label, both scores,
 * leader blocks and statistic bars for binding. LoadLiveCommand runs ExecuteLoadLiveCommand, which
 * fetches the state through HostedDataService, picks the field lists for the configured sport and
 * reads each named field from LivePlayer or LiveTeam by reflection. IsBusy stops loads from
 * overlapping, for example a MatchLivePage timer tick that arrives while the previous request is
 * still awaited. A failure is posted as a MessagingCenterAlert.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Xamarin.Forms;
using MiveTra.Core.Helpers;
using MiveTra.Core.Services;

namespace MiveTra
{
	/// <summary>
	/// A match in progress, from the live feed: clock, period, scores, one block of the five
	/// leading players per live leader field of the sport and one bar per live statistic.
	/// </summary>
	public class MatchLiveViewModel : BaseViewModel
	{
		readonly IAppConfigService AppConfigService;

		public Match _matchDetails { get; set; }
		public ObservableRangeCollection<LeadersBlockContent> LeadersData { get; set; }
		public ObservableRangeCollection<StatBar> LiveStats { get; set; }
		public Command LoadLiveCommand { get; set; }

		public MatchLiveViewModel(Match matchDetails)
		{
			AppConfigService = DependencyService.Get<IAppConfigService>();
			_matchDetails = matchDetails;
			LeadersData = new ObservableRangeCollection<LeadersBlockContent>();
			LiveStats = new ObservableRangeCollection<StatBar>();
			LoadLiveCommand = new Command(async () => await ExecuteLoadLiveCommand());

			// The sport is read from the config here to set the flags; ExecuteLoadLiveCommand
			// reads it again to build its translation keys.
			var sport = AppConfigService.Config.DataFeedSettings.Sport;
			isBASKETBALL = sport == "Basketball";
			isFOOTBALL = sport == "Football";
			inOT = false;
		}

		async Task ExecuteLoadLiveCommand()
		{
			// A call made while a load is still running returns at once and is not queued, so that
			// tick is lost rather than doubled.
			if (IsBusy)
				return;

			IsBusy = true;
			IsNotBusy = false;

			try
			{
				var live = await new HostedDataService().GetLiveMatch(_matchDetails.matchId.ToString());
				var sport = AppConfigService.Config.DataFeedSettings.Sport;

				Clock = live.clock;
				inOT = live.periodType == "OVERTIME" || live.periodType == "EXTRATIME";
				// The shootout check comes first so it gets its own label. Any other type uses the
				// period number: period 3 in basketball gives the key Basketball_Period3.
				if (live.periodType == "PENALTYSHOOTOUT")
					Period = (sport + "_SHOOTOUT_ABBREV").Translate();
				else if (inOT)
					Period = (sport + "_OVERTIME_ABBREV").Translate();
				else
					Period = (sport + "_Period" + live.period).Translate();
				HomeScoreString = live.tm.a1.score.ToString();
				AwayScoreString = live.tm.b2.score.ToString();

				// Any sport other than football uses the basketball lists.
				var leaderFields = isFOOTBALL ? GlobalVariables.LiveLeaderFootballFields : GlobalVariables.LiveLeaderBasketballFields;
				// Both teams' players go into one list, each tagged with its team name, so every
				// leader block ranks the whole match rather than one side.
				var players = live.pl.team1.Select(p => new { p, team = live.tm.a1.name })
					.Concat(live.pl.team2.Select(p => new { p, team = live.tm.b2.name })).ToList();
				var blocks = new List<LeadersBlockContent>();
				foreach (var field in leaderFields)
				{
					// A field name that has no matching LivePlayer property is skipped instead of
					// failing the whole load.
					var prop = typeof(LivePlayer).GetRuntimeProperty(field);
					if (prop == null)
						continue;
					// Players are ranked by the field's value as a double, and the top five are
					// kept. With 12, 20 and 8 points the order is 20, 12, 8. OrderByDescending is
					// stable, so on a tie team1's players come first.
					blocks.Add(new LeadersBlockContent
					{
						Title = ("STAT_PERSONCOMP_" + sport + "_" + field + "_NAME").Translate(),
						Leaders = players.OrderByDescending(x => Convert.ToDouble(prop.GetValue(x.p)))
							.Select(x => new LeaderDetails { playerName = x.p.name, teamName = x.team, value = prop.GetValue(x.p).ToString() })
							.Take(5).ToList()
					});
				}
				// The blocks are built in a local list and handed over in one call, so if any
				// field throws, the bound collection keeps its previous blocks.
				LeadersData.ReplaceRange(blocks);

				var statFields = isFOOTBALL ? GlobalVariables.LiveStatisticsFootballFields : GlobalVariables.LiveStatisticsBasketballFields;
				var bars = new List<StatBar>();
				foreach (var field in statFields)
				{
					var prop = typeof(LiveTeam).GetRuntimeProperty(field);
					if (prop == null)
						continue;
					// Any field whose name contains "Percent" is marked as a percentage, so
					// StatBar formats it with P1 and 0.456 shows as 45.6 %.
					bars.Add(new StatBar
					{
						title = ("STAT_TEAMMATCH_" + sport + "_" + field + "_NAME").Translate(),
						IsLiveMatch = true,
						IsPercent = field.Contains("Percent"),
						team1 = Convert.ToDouble(prop.GetValue(live.tm.a1)),
						team2 = Convert.ToDouble(prop.GetValue(live.tm.b2))
					});
				}
				LiveStats.ReplaceRange(bars);
			}
			catch (Exception)
			{
				// Failures end up here, for example a failed request or a missing team or player
				// list. Values already set earlier in this run, such as the clock, stay as they
				// are.
				MessagingCenter.Send(new MessagingCenterAlert
				{
					Title = "Error",
					Message = "Unable to load items.",
					Cancel = "OK"
				}, "message");
			}
			finally
			{
				// The flag is cleared on every path, so the next tick can load again.
				IsBusy = false;
				IsNotBusy = true;
			}
		}
	}
}
