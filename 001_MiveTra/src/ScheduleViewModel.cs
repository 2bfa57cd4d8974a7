/*
 * Loads the schedule for the current competition from HostedDataService and rebuilds each match so
 * that it has exactly one home and one away competitor. It then fills the date, round, pool,
 * phase, match type and competition lists and sets their visibility flags, and finally overlays
 * live and completed scores from a second feed. The filter state lives in Settings. Taps and
 * picker changes write to Settings and run LoadMatchesCommand again. A competition change
 * broadcasts CompChangedMessage, and the constructor's subscription handles it by resetting the
 * load flag and reloading. The IsBusy check drops any load that starts while another is still
 * running.
 */
using System;
using System.Net.Http;
using Xamarin.Forms;
using System.Windows.Input;
using System.Collections.Generic;
using MiveTra.Core.Helpers;
using System.Linq;
using System.Threading.Tasks;
using MiveTra.Core.Messages;

namespace MiveTra
{
	public class ScheduleViewModel : BaseViewModel
	{
		public ObservableRangeCollection<Match> MatchList { get; set; }
		public ObservableRangeCollection<OtherMatches> OtherMatchList { get; set; }
		public ObservableRangeCollection<string> Comps { get; set; }
		public Command LoadMatchesCommand { get; set; }
		public string CurrentCompName { get; set; }
		public ObservableRangeCollection<PoolDetail> PoolList { get; set; }
		public ObservableRangeCollection<PhaseDetail> PhaseList { get; set; }
		public ObservableRangeCollection<MatchType> MatchTypeList { get; set; }

		public ObservableRangeCollection<RoundDetail> RoundList { get; set; }
		public ObservableRangeCollection<string> DateList { get; set; }

		/// <summary>
		/// The CompSelectedIndex setter indexes CompList with the picker index, so it assumes
		/// CompList lines up with the entries in Comps.
		/// </summary>
		public List<Competition> CompList = new List<Competition>();
		public List<String> compList = new List<String>();

		public int roundIndex = 0;

		public DateTime ScheduleUpdated;

		#region Bindings
		private object _listViewSelectedItem;
		public Object ListViewSelectedItem
		{
			get { return _listViewSelectedItem; }
			set { SetProperty(ref _listViewSelectedItem, value); }
		}
		#endregion

		public ScheduleViewModel()
		{
			Title = "Schedule".Translate();
			MatchList = new ObservableRangeCollection<Match>();
			OtherMatchList = new ObservableRangeCollection<OtherMatches>();
			PoolList = new ObservableRangeCollection<PoolDetail>();
			PhaseList = new ObservableRangeCollection<PhaseDetail>();
			RoundList = new ObservableRangeCollection<RoundDetail>();
			MatchTypeList = new ObservableRangeCollection<MatchType>();
			Comps = new ObservableRangeCollection<string>();
			DateList = new ObservableRangeCollection<string>();
			LoadMatchesCommand = new Command(async () => await ExecuteLoadMatchesCommand());
			poolCommand = new Command<Object>(PoolTapped);
			phaseCommand = new Command<Object>(PhaseTapped);
			matchTypeCommand = new Command<Object>(MatchTypeTapped);
			changeRound = new Command<Object>(ChangeRoundTap);

			// This fires for any BaseViewModel sender, including this class's own
			// CompSelectedIndex setter. Clearing the flag first lets the once-only load run again.
			MessagingCenter.Subscribe<BaseViewModel>(this, MessagingCenterMessages.CompChangedMessage, (obj) =>
			{
				this.IsLoadDataCommandExecuted = false;
				LoadDataCommandBehaviour(null);
			});
		}
	    #region Implements
		/// <summary>
		/// Calls base first so the executed flag is set; load errors are caught inside
		/// ExecuteLoadMatchesCommand.
		/// </summary>
		protected override async void LoadDataCommandBehaviour(object obj)
		{
			base.LoadDataCommandBehaviour(obj);
			await ExecuteLoadMatchesCommand();
		}
		#endregion
		
		private async Task ExecuteLoadMatchesCommand()
		{
			// An overlapping call returns at once and is not queued. For example, setting
			// DateSelectedIndex during a load runs LoadMatchesCommand, which stops here because
			// IsBusy is still true.
			if (IsBusy)
				return;
			IsBusy = true;
			IsNotBusy = false;

			try
			{
				// CurrentCompName starts null and is assigned only in the CompSelectedIndex
				// setter.
				SameComp = CurrentCompName == Settings.CurrentComp;

				int n;
				bool isNumeric = int.TryParse(Settings.CurrentRound, out n);
				// Very rarely RoundDetails can end up with an extra empty position in list at beginning. 
				// Using isNumeric to test for this at the moment, and just increasing the Settings.CurrentRound by 1 to display correctly
				if (RoundList.Count() > 1 && !isNumeric)
				{
					// Turns a round name into its one-based position. For example, a name at index
					// 3 becomes "4", and a name that is not found leaves index at -1, giving "0".
					int index = -1;
					for (int i = 0; i < RoundList.Count; i++)
					{
						if (String.Equals(RoundList[i].name, Settings.CurrentRound, StringComparison.OrdinalIgnoreCase))
						{
							index = i;
							break;
						}
					}
					Settings.CurrentRound = (index + 1).ToString();
				}

				var hs = new HostedDataService();
				// The response's competitionId overwrites Settings.CurrentComp before the second
				// feed is fetched.
				var matchList = await hs.GetMatches(true);
				Settings.CurrentComp = matchList.competitionId;
				var otherMatches = await hs.GetOtherMatches(true);
				// OtherMatches is for getting scores of non-live matches for the dates that are within the visible matches to the user
				double tempRound;
				// The round name is recorded only when the number parses, is found in roundDetails
				// and there is more than one round. Otherwise only the number is stored and
				// CurrentRoundName keeps its earlier value.
				if (double.TryParse(matchList.current_roundNumber, out tempRound))
				{
					var rdIndex = matchList.roundDetails.FindIndex(a => a.number == matchList.current_roundNumber);
					if (rdIndex >= 0 && matchList.roundDetails.Count > 1)
					{
						Settings.CurrentRoundName = matchList.roundDetails[rdIndex].name;
						Settings.CurrentRound = matchList.current_roundNumber;
					}
					else
					{
						Settings.CurrentRound = matchList.current_roundNumber;	
					}
				}
				else
					Settings.CurrentRound = matchList.current_roundNumber;

				Settings.CurrentPhase = matchList.current_phaseName;
				Settings.CurrentMatchType = matchList.current_matchType;
				Settings.CurrentPool = matchList.current_poolNumber.ToString();

				foreach (var item in matchList.matches)
				{
					//   Solution to blank space where AWAY team name was
					var home = new Competitor();
					var away = new Competitor();

					if (item != null && item.competitors.Count() > 0)
					{
						var HomeAwayTBDBYE = "";
						if (item.matchStatus == "BYE")
						{
							HomeAwayTBDBYE = "BYE".Translate();
						}
						else
						{
							HomeAwayTBDBYE = "TBD".Translate();
						}
						foreach (var comp in item.competitors)
						{
							if (comp.isHomeCompetitor == 1 || item.matchStatus == "BYE")
							{
								home = comp;
							}
							else
							{
								away = comp;
							}
						}

						if (home.clubId == 0)
						{
							home.clubName = HomeAwayTBDBYE;
							home.teamName = HomeAwayTBDBYE;
						}
						if (away.clubId == 0)
						{
							away.clubName = HomeAwayTBDBYE;
							away.teamName = HomeAwayTBDBYE;
						}
					}
					else
					{
						home.clubName = "";
						home.teamName = "";
						away.clubName = "";
						away.teamName = "";
					}

					item.competitors.Clear();
					item.competitors.Add(home);
					item.competitors.Add(away);

					item.IsPostponed = false;
					// These three statuses are all shown as postponed, with the translated status
					// as the label.
					if (item.matchStatus == "POSTPONED" || item.matchStatus == "CANCELLED" || item.matchStatus == "ABANDONED")
					{
						item.IsPostponed = true;
						item.postponedStatus = item.matchStatus.Translate();
					}
				}
				if (matchList.dates != null)
				{
					int index = 0;
					int i = 0;
					var dates = new List<string>();
					// The date equal to dateFilter becomes CurrentDate and the selected index; if
					// none matches, the index stays 0.
					foreach (var date in matchList.dates)
					{
						if (date == matchList.dateFilter)
						{
							Settings.CurrentDate = date;
							index = i;
						}
						var parsedDate = DateTime.Parse(date);
						dates.Add(parsedDate.ToString("ddd, dd MMMM yyyy"));
						i++;
					}
					// On the first load the list is filled directly.
					if (DateList.Count == 0)
					{
						DateList.Clear();
						DateList.ReplaceRange(dates);
					}
					// New entries are appended before the old ones are removed from the front, so
					// the picker never shows an empty list. For example, 3 old and 4 new dates
					// give 7 entries, and removing 3 leaves the 4 new ones.
					if (!SameComp || !DateList.SequenceEqual(dates))
					{
						var dateListCount = DateList.Count();
						DateList.AddRange(dates, System.Collections.Specialized.NotifyCollectionChangedAction.Add);
						for (var j = 0; j < dateListCount; j++)
						{
							DateList.RemoveAt(0);
						}
					}
					// Any reload this setter triggers returns at once, because IsBusy is still
					// true.
					DateSelectedIndex = index;
					HasDates = matchList.dates.Count > 1;
				}
				// The match, pool, phase and match type lists are replaced only when
				// Compare.JsonCompare reports a difference; that replacement also refreshes
				// CurrentRound and sets SameComp back to true.
				if (!Compare.JsonCompare(MatchList, matchList.matches))
				{
					MatchList.Clear();
					MatchList.ReplaceRange(matchList.matches);
					PoolList.Clear();
					PoolList.ReplaceRange(matchList.poolDetails);
					PhaseList.Clear();
					PhaseList.ReplaceRange(matchList.phases);
					MatchTypeList.Clear();
					MatchTypeList.ReplaceRange(matchList.matchTypes);
					CurrentRound = Settings.CurrentRound;
					SameComp = true;
				}
				// So it doesn't set up the pickers every time Schedule opens.
				CompList = matchList.FilterLists.competitions;	
				// Comps is filled only once, while CompList is refreshed on every load.
				if (Comps.Count == 0)
				{
					Comps.Clear();
					compList = hs.GetFilterComps(matchList.FilterLists);
					Comps.ReplaceRange(compList);
				}

				// Setting this can trigger a competition change in the CompSelectedIndex setter.
				CompSelectedIndex = hs.GetFilterCompsSelected(matchList.FilterLists, matchList.competitionId);

				RoundList.Clear();
				RoundList.ReplaceRange(matchList.roundDetails);
				// If the name is not found the index is -1, which hides Previous and shows Next
				// for any non-empty list. For example, with 5 rounds and the current round at
				// index 4, Next is hidden and Previous is shown.
				var currentRoundIndex = matchList.roundDetails.FindIndex(p => p.name == Settings.CurrentRoundName);

				HasRounds = matchList.roundDetails.Count > 1;
				HasPools = matchList.poolDetails.Count > 1;
				HasPhases = matchList.phases.Count > 1;
				HasMatchTypes = matchList.matchTypes.Count > 1;
				ShowNextRound = currentRoundIndex + 1 != matchList.roundDetails.Count;
				ShowPreviousRound = currentRoundIndex > 0;
				#region Add IN_PROGRESS, non live scores
				// The matching entry is found by matchId and marked live, and the scores are
				// written to competitors 0 and 1. ReplaceRange with a copy of the list makes
				// bindings refresh.
				foreach (var m in otherMatches.Where(p => p.matchStatus == "IN_PROGRESS"))
				{
					int index = MatchList.IndexOf(MatchList.Where(p => p.matchId == m.matchId).FirstOrDefault());

					if (index >= 0)
					{						
						MatchList[index].matchStatus = "IN_PROGRESS";
						MatchList[index].IsLive = true;
						MatchList[index].competitors[0].scoreString = m.homescore.ToString();
						MatchList[index].competitors[1].scoreString = m.awayscore.ToString();

						MatchList.ReplaceRange(MatchList.ToList());
					}
				}

				// Scores from completed matches are copied only when the entry is not already
				// COMPLETE; its status is left unchanged.
				foreach (var m in otherMatches.Where(p => p.matchStatus == "COMPLETE"))
				{
					int index = MatchList.IndexOf(MatchList.Where(p => p.matchId == m.matchId).FirstOrDefault());

					if (index >= 0 && MatchList[index].matchStatus != "COMPLETE")
					{
						MatchList[index].competitors[0].scoreString = m.homescore.ToString();
						MatchList[index].competitors[1].scoreString = m.awayscore.ToString();

						MatchList.ReplaceRange(MatchList.ToList());
					}
				}
				#endregion

			}
			catch (Exception)
			{
				// Any failure is reported as one generic alert, and finally always restores both
				// busy flags.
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
		#region Command Items
		private ICommand poolCommand;
		private ICommand phaseCommand;
		private ICommand matchTypeCommand;
		private ICommand changeRound;

		string currentRound;
		public string CurrentRound
		{
			// If CurrentRoundName is numeric, the stored value is shown with the translated
			// "Round" prefix; otherwise the name is shown as it is. For example, the name "3" with
			// stored value "3" shows as "Round 3".
			get
			{
				double n;
				bool isNumeric = double.TryParse(Settings.CurrentRoundName, out n);
				if (isNumeric)
					return "Round".Translate() + " " + currentRound;
				else
					return Settings.CurrentRoundName;
			}
			set
			{
				currentRound = value;
				OnPropertyChanged("CurrentRound");
			}
		}

		int _compSelectedIndex;
		public int CompSelectedIndex
		{
			get
			{
				return _compSelectedIndex;
			}
			set
			{
				// A new index that points to a different competition clears every filter, hides
				// the filter flags, empties the matches and broadcasts CompChangedMessage, which
				// triggers the reload. The index must be valid in CompList.
				if (_compSelectedIndex != value)
				{
					_compSelectedIndex = value;
					OnPropertyChanged("CompSelectedIndex");
					if (Settings.CurrentComp != CompList[_compSelectedIndex].competitionId.ToString())
					{
						Settings.CurrentComp = CompList[_compSelectedIndex].competitionId.ToString();

						CurrentCompName = CompList[_compSelectedIndex].competitionId.ToString();
						ClearCurrents();
						HasPools = false;
						HasPhases = false;
						HasRounds = false;
						HasMatchTypes = false;
						MatchList.Clear();
						SameComp = false;
						MessagingCenter.Instance.Send<BaseViewModel>(this, MessagingCenterMessages.CompChangedMessage);
					}
				}
				else
				{
					_compSelectedIndex = value;
					OnPropertyChanged("CompSelectedIndex");
				}
			}
		}

		int _dateSelectedIndex;
		public int DateSelectedIndex
		{
			get
			{
				return _dateSelectedIndex;
			}
			set
			{
				if (_dateSelectedIndex != value)
				{
					_dateSelectedIndex = value;
					OnPropertyChanged("DateSelectedIndex");
					// The display string is parsed back into a date and compared in yyyy-MM-dd
					// form; only a real change clears the matches and reloads.
					var selectedDate = DateTime.Parse(DateList[_dateSelectedIndex]);
					if (Settings.CurrentDate != selectedDate.ToString("yyyy-MM-dd"))
					{
						Settings.CurrentDate = selectedDate.ToString("yyyy-MM-dd");
						MatchList.Clear();
						LoadMatchesCommand.Execute(null);
					}
				}
				else
				{
					_dateSelectedIndex = value;
					OnPropertyChanged("DateSelectedIndex");
				}
			}
		}
		public ICommand ChangeRound
		{
			get { return changeRound; }
		}
		private void ChangeRoundTap(Object s)
		{
			int index = -1;
			for (int i = 0; i < RoundList.Count; i++)
			{
				// Have to compare case-insensitively because sometimes Name comes with no capital for some reason, yep not sure either
				if (String.Equals(RoundList[i].name, Settings.CurrentRoundName, StringComparison.OrdinalIgnoreCase))
				{
					index = i;
					break;
				}
			}
			// The parameter is the step, such as "1" or "-1". For example, a current index of 2
			// with step 1 selects RoundList[3]; if the current name is not found, index stays -1
			// and step 1 selects index 0.
			var step = int.Parse(s.ToString());

			Settings.CurrentRound = RoundList[index + step].number;
			Settings.CurrentRoundName = RoundList[index + step].name;
			LoadMatchesCommand.Execute(null);
		}

		public ICommand PoolCommand
		{
			get { return poolCommand; }
		}
		private void PoolTapped(Object s)
		{
			var tappedPool = (PoolDetail)s;
			// The pool, phase and match type taps all clear every filter before setting their own
			// one, so choosing a pool also drops the round, date, phase and match type.
			ClearCurrents();
			Settings.CurrentPool = tappedPool.poolId;
			LoadMatchesCommand.Execute(null);
		}

		public ICommand PhaseCommand
		{
			get { return phaseCommand; }
		}
		private void PhaseTapped(Object s)
		{
			var tappedPhase = (PhaseDetail)s;
			ClearCurrents();
			Settings.CurrentPhase = tappedPhase.name;
			LoadMatchesCommand.Execute(null);
		}

		public ICommand MatchTypeCommand
		{
			get { return matchTypeCommand; }
		}
		private void MatchTypeTapped(Object s)
		{
			var tappedMatchType = (MatchType)s;
			ClearCurrents();
			Settings.CurrentMatchType = tappedMatchType.matchType;
			LoadMatchesCommand.Execute(null);
		}

		/// <summary>
		/// Resets all six filter settings but keeps Settings.CurrentComp.
		/// </summary>
		private void ClearCurrents()
		{
			Settings.CurrentPool = string.Empty;
			Settings.CurrentPhase = string.Empty;
			Settings.CurrentMatchType = string.Empty;
			Settings.CurrentRound = string.Empty;
			Settings.CurrentRoundName = string.Empty;
			Settings.CurrentDate = string.Empty;
		}
		#endregion
	}
}
