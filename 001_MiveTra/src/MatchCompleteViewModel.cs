/*
 * Loads one finished match's summary, box score and play-by-play from HostedDataService and turns
 * them into bindable collections for a three-tab page. The three loads run as a chain: each one's
 * finally block clears the busy flags and then awaits the next load. Each load first checks
 * IsBusy, so a call made while busy returns without loading anything and without starting the rest
 * of the chain. The fetched box score and plays stay in fields, so TeamTapped and PeriodTapped can
 * switch teams or periods later without fetching again. Failures are shown through a
 * MessagingCenter "message" alert instead of being thrown to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using MiveTra.Core.Helpers;
using MiveTra.Core.Services;
using System.Reflection;

namespace MiveTra
{
    public class MatchCompleteViewModel : BaseViewModel
    {
        /// <summary>
        /// Filled by the box score load and read again by TeamTapped, so a team tap assumes a box
        /// score has already loaded.
        /// </summary>
        public MatchBoxscore matchBoxscore;
        /// <summary>
        /// Plays after clock entries are removed, the order is reversed and home/away tags are
        /// added; the period buttons are cut from this list.
        /// </summary>
        public PlayByPlay matchPlayByPlay;
        private ICommand teamCommand;
        private ICommand periodCommand;
        private IAppConfigService AppConfigService;
        /// <summary>
        /// Backing field for AllPeriodButtonActive; PeriodTapped sets it to true for the
        /// all-periods view and false for a single period.
        /// </summary>
        bool allPeriodButtonActive = false;

        public Command LoadMatchSummaryCommand { get; set; }
        public Command LoadBoxScoreCommand { get; set; }
        public Command LoadPlaysCommand { get; set; }


        public ObservableRangeCollection<PeriodScore> HomePeriodScores { get; set; }
        public ObservableRangeCollection<PeriodScore> AwayPeriodScores { get; set; }
        public ObservableRangeCollection<LeadersBlockContent> LeadersData { get; set; }
        public List<LeadersBlockContent> LeadersDataList { get; set; }
        public Match _matchDetails { get; set; }

        public ObservableRangeCollection<StatBar> ComparisonStats { get; set; }

        public ObservableRangeCollection<Competitor> BoxscoreCompetitors { get; set; }
        public ObservableRangeCollection<Boxscore> BoxscoreDetails { get; set; }
        /// <summary>
        /// Builds a new two-group collection on every read, so the view only sees changes when
        /// "BoxscoreDetailsGrouped" is raised by hand after BoxscoreDetails changes.
        /// </summary>
        public ObservableRangeCollection<GroupedBoxscore> BoxscoreDetailsGrouped
        {
            get
            {
                var list = new ObservableRangeCollection<GroupedBoxscore>();
                var starters = new GroupedBoxscore();
                starters.Header = "LINEUP";
                // Only rows with isStarter exactly 1 go in the lineup group; every other value
                // falls into substitutes, and both groups are added even when empty.
                starters.AddRange(BoxscoreDetails.Where(a => a.isStarter == 1));
                var subs = new GroupedBoxscore();
                subs.Header = "SUBSTITUTES";
                subs.AddRange(BoxscoreDetails.Where(a => a.isStarter != 1));

                list.Add(starters);
                list.Add(subs);

                return list;
            }
        }
        public ObservableRangeCollection<Boxscore> BoxscoreTeamDetails { get; set; }
        /// <summary>
        /// Returns the first competitor, or null before any box score has loaded; it is computed,
        /// so loaders raise "Competitor1" themselves.
        /// </summary>
        public Competitor Competitor1
        {
            get
            {
                if (!this.BoxscoreCompetitors.Any())
                    return null;
                return this.BoxscoreCompetitors.First();
            }
        }

        /// <summary>
        /// Returns the last competitor; when the list holds a single entry, this is the same object
        /// as Competitor1.
        /// </summary>
        public Competitor Competitor2
        {
            get {
                if (!this.BoxscoreCompetitors.Any())
                    return null;
                return this.BoxscoreCompetitors.Last();
            }
        }

        public ObservableRangeCollection<Playbyplaydata> PlayByPlayData { get; set; }
        public ObservableRangeCollection<PeriodButton> PeriodButtons { get; set; }
        /// <summary>
        /// After the plays load these are the period 1 and period 2 buttons, because those are
        /// added first; each returns null when there are too few buttons.
        /// </summary>
        public PeriodButton PeriodButton1
        {
            get {
                return this.PeriodButtons.FirstOrDefault();
            }
        }
        public PeriodButton PeriodButton2
        {
            get {
                return this.PeriodButtons.Skip(1).FirstOrDefault();
                
            }
        }
        public ObservableRangeCollection<PeriodButton> TempPeriodButtons { get; set; }

        /// <summary>
        /// Every collection is created here because the computed properties call Any, Where and
        /// Skip on them and would throw on null.
        /// </summary>
        public MatchCompleteViewModel(Match matchDetails) 
        {
            AppConfigService = DependencyService.Get<IAppConfigService>();            

            Title = "MatchSummary".Translate();

            _matchDetails = matchDetails;

            HomePeriodScores = new ObservableRangeCollection<PeriodScore>();
            AwayPeriodScores = new ObservableRangeCollection<PeriodScore>();
            ComparisonStats = new ObservableRangeCollection<StatBar>();
            LeadersData = new ObservableRangeCollection<LeadersBlockContent>();
            BoxscoreCompetitors = new ObservableRangeCollection<Competitor>();
            BoxscoreDetails = new ObservableRangeCollection<Boxscore>();
            BoxscoreTeamDetails = new ObservableRangeCollection<Boxscore>();
            PlayByPlayData = new ObservableRangeCollection<Playbyplaydata>();
            PeriodButtons = new ObservableRangeCollection<PeriodButton>();
            TempPeriodButtons = new ObservableRangeCollection<PeriodButton>();
            LeadersDataList = new List<LeadersBlockContent>();

            // IsNotBusy starts false, so the page reads as busy until the first load's finally
            // block sets it to true.
            IsNotBusy = false;
            inOT = false;

            // The lambdas read _matchDetails when the command runs, not when it is created, so a
            // later assignment to that property changes which match loads.
            LoadMatchSummaryCommand = new Command(async () => await ExecuteLoadMatchSummaryCommand(_matchDetails));
            LoadBoxScoreCommand = new Command(async () => await ExecuteLoadBoxScoreCommand(_matchDetails));
            LoadPlaysCommand = new Command(async () => await ExecuteLoadPlaysCommand(_matchDetails));
            teamCommand = new Command(TeamTapped);
            periodCommand = new Command(PeriodTapped);

            // The tab labels are translation keys built from the configured sport; for example, a
            // sport value "x" gives the key "x_BoxScore".
            this.PageButtons.Add(new PageButton { ButtonText = "Summary".Translate(), Current = true, IndexTab =0});
			this.PageButtons.Add(new PageButton { ButtonText = (AppConfigService.Config.DataFeedSettings.Sport + "_BoxScore").Translate(),  Current = false, IndexTab = 1});
			this.PageButtons.Add(new PageButton { ButtonText = (AppConfigService.Config.DataFeedSettings.Sport + "_PlayByPlay").Translate(), Current = false, IndexTab = 2});
            // Setting 2 and then 0 leaves the page on the Summary tab, and the last assignment is
            // a change from 2 rather than a repeat of the same value.
            this.PagePosition = 2;
            this.PagePosition = 0;

        }

        public bool AllPeriodButtonActive
        {
            get 
            {
                return allPeriodButtonActive;
            }
            set
            {
                allPeriodButtonActive = value;
                OnPropertyChanged("AllPeriodButtonActive");
            }

        }

        /// <summary>
        /// First link of the load chain: it fills period scores, leader blocks, comparison bars and
        /// tab buttons, and then, whether it succeeds or fails, starts the box score load.
        /// </summary>
        async Task ExecuteLoadMatchSummaryCommand(Match matchDetails)
        {
            if (IsBusy)
                return;

            IsBusy = true;
            IsNotBusy = false;

            try
            {
                HostedDataService d = new HostedDataService();
                // Get Match Summary data
                App.currentMatch = matchDetails;
                MatchSummary mSummary = await d.GetMatchSummary(matchDetails.matchId.ToString(), true);

                if (mSummary.periodbyperiod != null)
                {
                    // Marks overtime when home has more period entries than the set period count
                    // plus one; with numberOfPeriods 4, six entries give 6 > 5 and set inOT, but
                    // five entries do not.
                    if (mSummary.periodbyperiod.homeperiods.Count > mSummary.common.CompDetails.numberOfPeriods + 1)
                    {
                        inOT = true;
                    }

                    this.HomePeriodScores.Clear();
                    this.HomePeriodScores.ReplaceRange(mSummary.periodbyperiod.homeperiods);

                    this.AwayPeriodScores.Clear();
                    this.AwayPeriodScores.ReplaceRange(mSummary.periodbyperiod.awayperiods);
                }


                this.LeadersData.Clear();
                // leaderData is read at the same index as leadersFieldOrder, so it needs at least
                // as many entries; each block keeps its first five leaders, and empty blocks are
                // dropped.
                for (int i = 0; i < mSummary.leadersFieldOrder.Count; i++)
                {
                    // Get leaders data
                    var lead = new LeadersBlockContent();
                    lead.Title = ("STAT_PERSONCOMP_" + AppConfigService.Config.DataFeedSettings.Sport + "_" + mSummary.leadersFieldOrder[i] + "_NAME").Translate();
                    var leaders = mSummary.leaderData[i].Take(5);
                    lead.Leaders = leaders.ToList();

                    if (lead.Leaders.Count() > 0)
                        this.LeadersData.Add(lead);
                }

                // A plain list copy of the leader blocks, refilled after LeadersData is complete.
                this.LeadersDataList.Clear();
                this.LeadersDataList.AddRange(this.LeadersData.ToList());

                // The carousel is moved to position 1 and the delay awaited only when there is
                // more than one leader block.
                if (this.LeadersData.Count > 1)
                {
                    this.Position = 1;
                    await DelayCarousel(500);
                }

                // Get match stats
                this.ComparisonStats.Clear();

                // Each field name is looked up by reflection as a property on the first comparison
                // row; empty names and names with no matching property are skipped.
                foreach (var field in mSummary.compareFieldOrder)
                {
                    if (!string.IsNullOrEmpty(field))
                    {
                        var prop = mSummary.comparisonStats[0].GetType().GetRuntimeProperty(field);
                        if (prop != null)
                        {
                            var c = new StatBar();

                            c.title = ("STAT_TEAMMATCH_" + AppConfigService.Config.DataFeedSettings.Sport + "_" + field + "_NAME").Translate();
                            c.IsLiveMatch = false;
                            c.IsPercent = false;
                            // Index 0 supplies team1 and index 1 supplies team2, converted to
                            // double, so comparisonStats must hold at least two rows.
                            c.team1 = Convert.ToDouble(prop.GetValue(mSummary.comparisonStats[0]));
                            c.team2 = Convert.ToDouble(prop.GetValue(mSummary.comparisonStats[1]));
                            // The percent flag depends only on a case-sensitive "Percent"
                            // substring in the field name.
                            if (field.Contains("Percent"))
                            {
                                c.IsPercent = true;
                            }
                            this.ComparisonStats.Add(c);
                        }
                    }
                }

                // Replaces the constructor's tab buttons, which carried IndexTab values, with
                // buttons that carry Page identifiers instead.
                this.PageButtons.Clear();

                this.PageButtons.Add(new PageButton { ButtonText = "Summary".Translate(), Current = true , Page="summary" });

				this.PageButtons.Add(new PageButton { ButtonText = (AppConfigService.Config.DataFeedSettings.Sport + "_BoxScore").Translate(), Current = false , Page="boxscore" });

				this.PageButtons.Add(new PageButton { ButtonText = (AppConfigService.Config.DataFeedSettings.Sport + "_PlayByPlay").Translate(), Current = false , Page="plays" });

            }
            catch (Exception)
            {
                MessagingCenter.Send(new MessagingCenterAlert
                {
                    Title = "Error",
                    Message = "Unable to load items.",
                    Cancel = "OK"
                }, "message");

            }
            finally
            {
                // The flags are cleared before the next load is awaited; otherwise the box score
                // load's IsBusy check would return at once and the chain would stop.
                IsBusy = false;
                IsNotBusy = true;
                // refresh and load next data
                await ExecuteLoadBoxScoreCommand(_matchDetails);
            }
        }

        /// <summary>
        /// Second link of the chain. It checks IsBusy but never sets it, and its finally block
        /// always starts the plays load.
        /// </summary>
        async Task ExecuteLoadBoxScoreCommand(Match matchDetails)
        {
            if (IsBusy)
                return;


            try
            {
                HostedDataService d = new HostedDataService();
                // Get Match Boxscore data
                matchBoxscore = await d.GetMatchBoxscore(matchDetails.matchId.ToString(), true);

                // Numbers the players of each team from 1 in feed order, so the row at k = 0 gets
                // index 1.
                for (int k = 0; k < matchBoxscore.boxscore_hometeam.Count; k++)
                {
                    matchBoxscore.boxscore_hometeam[k].index = k + 1;
                }
                for (int m = 0; m < matchBoxscore.boxscore_awayteam.Count; m++)
                {
                    matchBoxscore.boxscore_awayteam[m].index = m + 1;
                }

                this.BoxscoreCompetitors.Clear();
                // Home is the team shown by default, so the first competitor is marked current
                // before the list is published.
                matchBoxscore.matchDetail.competitors[0].current = true;

                BoxscoreCompetitors.ReplaceRange(matchBoxscore.matchDetail.competitors);

                // Competitor1 and Competitor2 are computed from BoxscoreCompetitors, so they are
                // raised after the list is replaced.
                OnPropertyChanged("Competitor1");
                OnPropertyChanged("Competitor2");

                this.BoxscoreDetails.Clear();
                this.BoxscoreDetails.ReplaceRange(matchBoxscore.boxscore_hometeam);

                OnPropertyChanged("BoxscoreDetailsGrouped");

                this.BoxscoreTeamDetails.Clear();
                this.BoxscoreTeamDetails.ReplaceRange(matchBoxscore.boxscoreteam_hometeam);


            }
            catch (Exception)
            {
                MessagingCenter.Send(new MessagingCenterAlert
                {
                    Title = "Error",
                    Message = "Unable to load items.",
                    Cancel = "OK"
                }, "message");

            }
            finally
            {
                IsBusy = false;
                IsNotBusy = true;
                // refresh and load next data
                await ExecuteLoadPlaysCommand(_matchDetails);
            }
        }

		/// <summary>
		/// Last link of the chain: it tags plays by team, groups them into seven period buttons and
		/// then shows every period.
		/// </summary>
		async Task ExecuteLoadPlaysCommand(Match matchDetails)
        {
			if (IsBusy)
				return;


			try
			{
				HostedDataService d = new HostedDataService();
                // Get Match play data
				matchPlayByPlay = await d.GetMatchPlays(matchDetails.matchId.ToString(), true);

                // Clock entries are dropped, and the list is reversed so plays appear in the
                // opposite order from the feed.
                matchPlayByPlay.playbyplaydata.RemoveAll(item => item.actionType == "clock");
                matchPlayByPlay.playbyplaydata.Reverse();

                // Team sides come from matchDetails.competitors, not from the box score; a play
                // whose teamId matches neither competitor keeps its own flags, code and logo.
                foreach (Playbyplaydata p in matchPlayByPlay.playbyplaydata.Where(x => x.teamId == matchDetails.competitors[0].teamId))
                {
                    p.isHome = true;
                    p.isAway = false;
                    p.teamCode = matchDetails.competitors[0].teamCode;
                    // Without images the logo is left as an empty string instead of a remote URL.
                    if (matchDetails.competitors[0].images != null)
                    {
                        p.teamLogo = matchDetails.competitors[0].images.logo.T1.url;
                    }
                    else
                    {
                        // We're on mobile.  Use local image
                        p.teamLogo = "";

                    }

                }
                foreach (Playbyplaydata p in matchPlayByPlay.playbyplaydata.Where(x => x.teamId == matchDetails.competitors[1].teamId))
                {
                    p.isHome = false;
                    p.isAway = true;
                    p.teamCode = matchDetails.competitors[1].teamCode;
                    if (matchDetails.competitors[1].images != null)
                    {
                        p.teamLogo = matchDetails.competitors[1].images.logo.T1.url;
                    }
                    else
                    {
                        // We're on mobile.  Use local image
                        p.teamLogo = "";

                    }
                }

                this.PeriodButtons.Clear();
                this.TempPeriodButtons.Clear();
                this.PlayByPlayData.Clear();

                // Plays whose action type is "pass" or empty are left out of every period button.
                var hiddenActions = new string[] { "pass", "" };

                // Seven buttons are always added in a fixed order: regular periods 1–4, then
                // OVERTIME, EXTRATIME and PENALTYSHOOTOUT. Only those with data are set visible
                // here.
                PeriodButton p1 = new PeriodButton();
                p1.periodData = matchPlayByPlay.playbyplaydata.Where(item => item.periodType == "REGULAR" && item.period == 1 && !hiddenActions.Contains(item.actionType)).ToList();
                p1.title = (AppConfigService.Config.DataFeedSettings.Sport + "_Period1").Translate();
                if (p1.periodData.Count > 0)
                {
                    p1.IsVisible = true;
                    p1.current = false;
                }
                this.TempPeriodButtons.Add(p1);

                PeriodButton p2 = new PeriodButton();
                p2.periodData = matchPlayByPlay.playbyplaydata.Where(item => item.periodType == "REGULAR" && item.period == 2 && !hiddenActions.Contains(item.actionType)).ToList();
				p2.title = (AppConfigService.Config.DataFeedSettings.Sport + "_Period2").Translate();
                if (p2.periodData.Count > 0)
                {
                    p2.IsVisible = true;
                    p2.current = false;
                }
                this.TempPeriodButtons.Add(p2);


                PeriodButton p3 = new PeriodButton();
                p3.periodData = matchPlayByPlay.playbyplaydata.Where(item => item.periodType == "REGULAR" && item.period == 3 && !hiddenActions.Contains(item.actionType)).ToList();
				p3.title = (AppConfigService.Config.DataFeedSettings.Sport + "_Period3").Translate();
                if (p3.periodData.Count > 0)
                {
                    p3.IsVisible = true;
                    p3.current = false;
                }
                this.TempPeriodButtons.Add(p3);

                PeriodButton p4 = new PeriodButton();
                p4.periodData = matchPlayByPlay.playbyplaydata.Where(item => item.periodType == "REGULAR" && item.period == 4 && !hiddenActions.Contains(item.actionType)).ToList();
				p4.title = (AppConfigService.Config.DataFeedSettings.Sport + "_Period4").Translate();
                if (p4.periodData.Count > 0)
                {
                    p4.IsVisible = true;
                    p4.current = false;
                }
                this.TempPeriodButtons.Add(p4);

                PeriodButton p5 = new PeriodButton();
                p5.periodData = matchPlayByPlay.playbyplaydata.Where(item => item.periodType == "OVERTIME" && !hiddenActions.Contains(item.actionType)).ToList();
				p5.title = (AppConfigService.Config.DataFeedSettings.Sport + "_OVERTIME_ABBREV").Translate();
                if (p5.periodData.Count > 0)
                {
                    p5.IsVisible = true;
                    p5.current = false;
                }
                this.TempPeriodButtons.Add(p5);

                // p6 uses the same title key as p5, so once translated both buttons can carry the
                // same title.
                PeriodButton p6 = new PeriodButton();
                p6.periodData = matchPlayByPlay.playbyplaydata.Where(item => item.periodType == "EXTRATIME" && !hiddenActions.Contains(item.actionType)).ToList();
                p6.title = (AppConfigService.Config.DataFeedSettings.Sport + "_OVERTIME_ABBREV").Translate();
                if (p6.periodData.Count > 0)
                {
                    p6.IsVisible = true;
                    p6.current = false;
                }
                this.TempPeriodButtons.Add(p6);

                PeriodButton p7 = new PeriodButton();
                p7.periodData = matchPlayByPlay.playbyplaydata.Where(item => item.periodType == "PENALTYSHOOTOUT" && !hiddenActions.Contains(item.actionType)).ToList();
                p7.title = (AppConfigService.Config.DataFeedSettings.Sport + "_SHOOTOUT_ABBREV").Translate();
                if (p7.periodData.Count > 0)
                {
                    p7.IsVisible = true;
                    p7.current = false;
                }
                this.TempPeriodButtons.Add(p7);

                // Removes "game" and "period" entries from the p2 and p4–p7 lists here;
                // PeriodTapped removes them again from whichever lists it shows.
                p5.periodData.RemoveAll(a => (a.actionType == "game" || a.actionType == "period"));
                p7.periodData.RemoveAll(a => (a.actionType == "game" || a.actionType == "period"));
                p6.periodData.RemoveAll(a => (a.actionType == "game" || a.actionType == "period"));
                p4.periodData.RemoveAll(a => (a.actionType == "game" || a.actionType == "period"));
                p2.periodData.RemoveAll(a => (a.actionType == "game" || a.actionType == "period"));


                // Picks a default period in this order: overtime, shootout, extra time, period 4,
                // otherwise period 2. For example, a match with data only in periods 1–4 selects
                // p4.
                if (p5.IsVisible)
                {
                    this.PlayByPlayData.ReplaceRange(p5.periodData);
                    p5.current = true;
                }
                else if (p7.IsVisible)
                {
                    this.PlayByPlayData.ReplaceRange(p7.periodData);
                    p7.current = true;
                }
                else if (p6.IsVisible)
                {
                    this.PlayByPlayData.ReplaceRange(p6.periodData);
                    p6.current = true;
                }
                else if (p4.IsVisible)
                {
                    this.PlayByPlayData.ReplaceRange(p4.periodData);
                    p4.current = true;
                }
                else
                {
                    this.PlayByPlayData.ReplaceRange(p2.periodData);
                    p2.current = true;
                }
                // PeriodTapped(null) then clears every current flag and PlayByPlayData and refills
                // it from all periods, so the all-periods view is what ends up shown.
                PeriodButtons.ReplaceRange(TempPeriodButtons);
                OnPropertyChanged("PeriodButton1");
                OnPropertyChanged("PeriodButton2");
                PeriodTapped(null);

            }
			catch (Exception)
			{
				MessagingCenter.Send(new MessagingCenterAlert
				{
					Title = "Error",
					Message = "Unable to load items.",
					Cancel = "OK"
				}, "message");

			}
			finally
			{
				IsBusy = false;
				IsNotBusy = true;
			}
        }

        public ICommand TeamCommand
        {
            get { return teamCommand; }
        }
        /// <summary>
        /// Switches the box score tab between teams using the stored matchBoxscore; s must be a
        /// Competitor, and isHomeCompetitor equal to 1 selects the home lists.
        /// </summary>
        void TeamTapped(object s)
        {
            this.BoxscoreCompetitors.Clear();
            this.BoxscoreDetails.Clear();
            this.BoxscoreTeamDetails.Clear();
            // Both current flags are set explicitly so exactly one competitor is highlighted after
            // the swap.
            if (((Competitor)s).isHomeCompetitor == 1)
            {
                matchBoxscore.matchDetail.competitors[0].current = true;
                matchBoxscore.matchDetail.competitors[1].current = false;
                BoxscoreCompetitors.ReplaceRange(matchBoxscore.matchDetail.competitors);

                BoxscoreDetails.ReplaceRange(matchBoxscore.boxscore_hometeam);

                BoxscoreTeamDetails.ReplaceRange(matchBoxscore.boxscoreteam_hometeam);
            }
            else
            {
                matchBoxscore.matchDetail.competitors[0].current = false;
                matchBoxscore.matchDetail.competitors[1].current = true;

                BoxscoreCompetitors.ReplaceRange(matchBoxscore.matchDetail.competitors);

                BoxscoreDetails.ReplaceRange(matchBoxscore.boxscore_awayteam);

                BoxscoreTeamDetails.ReplaceRange(matchBoxscore.boxscoreteam_awayteam);
            }
            // The computed properties are raised again because the swap only changed the
            // collections they read.
            OnPropertyChanged("Competitor1");
            OnPropertyChanged("Competitor2");
            OnPropertyChanged("BoxscoreDetailsGrouped");

        }

        public ICommand PeriodCommand
        {
            get { return periodCommand; }
        }
        /// <summary>
        /// A null argument means show all periods; a PeriodButton shows only that period's plays.
        /// </summary>
        void PeriodTapped(object s)
        {
            IsBusy = true;
            IsNotBusy = false;


            if (s == null)
            {
                this.AllPeriodButtonActive = true;
            }
            else
            {
                this.AllPeriodButtonActive = false;
            }
            this.PlayByPlayData.Clear();

            // ToList forces the Select to run, which is what actually clears every button's
            // current flag; the resulting list itself is discarded.
            this.PeriodButtons.Select(c =>
            {
                c.current = false;
                return c;
            }).ToList();

            var t = s as PeriodButton;

            // Buttons are matched by title, so buttons with equal titles are all marked together.
            // With a null argument, t?.title is null and only a button with a null title would
            // match.
            foreach (PeriodButton c in this.PeriodButtons.Where(w => w.title == t?.title))
            {
                c.current = true;
            }
            // Rebuilds PeriodButtons from a copy so the collection raises its own replace
            // notification after the current flags change on its items.
            TempPeriodButtons.Clear();
            TempPeriodButtons.ReplaceRange(this.PeriodButtons);

            this.PeriodButtons.Clear();

            this.PeriodButtons.ReplaceRange(this.TempPeriodButtons.ToList());

            OnPropertyChanged("PeriodButton1");
            OnPropertyChanged("PeriodButton2");

            if (t != null)
            {
                t.periodData.RemoveAll(a => (a.actionType == "game" || a.actionType == "period"));
                PlayByPlayData.ReplaceRange(t.periodData);
            }
            else
            {
                // Ordered by translated title string rather than by period number; for example,
                // titles "Q1" to "Q4" would list Q4 first.
                foreach (PeriodButton p in this.PeriodButtons.OrderByDescending(a => a.title))
                {
                    p.periodData.RemoveAll(a => (a.actionType == "game" || a.actionType == "period"));
                    PlayByPlayData.AddRange(p.periodData);
                }
            }

            IsBusy = false;
            IsNotBusy = true;

            OnPropertyChanged("PeriodButtons");
        }
        
    }
    /// <summary>
    /// A header plus the player rows of one group; Boxscore returns the list itself so bindings can
    /// reach the rows through a property.
    /// </summary>
    public class GroupedBoxscore : List<Boxscore>
    {
        public string Header { get; set; }
        public List<Boxscore> Boxscore
        {
            get
            {
                return this;
            }
            
        }
    }
}
