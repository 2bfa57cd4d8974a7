/*
 * View model behind the standings page. It loads standings and their pool, phase and match-type
 * options from HostedDataService into observable lists for binding, and copies the server's
 * current selections into Settings. Pool, phase and match-type taps clear all stored filters, set
 * one of them and reload. Picking another competition through CompSelectedIndex stores it, resets
 * filters and lists, and broadcasts CompChangedMessage; this view model answers that message
 * itself by reloading. IsBusy makes an overlapping load return at once.
 */
using System;
using Xamarin.Forms;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Threading.Tasks;
using Plugin.Connectivity;
using System.Windows.Input;
using System.Linq;
using MiveTra.Core.Helpers;
using System.Reactive.Linq;
using MiveTra.Core.Messages;

namespace MiveTra
{
    public class StandingsViewModel : BaseViewModel
    {
        public StandingsViewModel(INavigation navigation)
		{
			_navigation = navigation;

            Title = "Standings".Translate();
            StandingsList = new ObservableRangeCollection<Standing>();
            StandingsList2 = new ObservableRangeCollection<Standing>();
            PoolList = new ObservableRangeCollection<PoolDetail>();
            PhaseList = new ObservableRangeCollection<PhaseDetail>();
            RoundList = new ObservableRangeCollection<RoundDetail>();
            MatchTypeList = new ObservableRangeCollection<MatchType>();
            Comps = new ObservableRangeCollection<string>();

			// The command wraps an async lambda, so Execute returns before loading finishes.
			LoadStandingsCommand = new Command(async () => await ExecuteLoadStandingsCommand());
			poolCommand = new Command(PoolTapped);
            phaseCommand = new Command(PhaseTapped);
            matchTypeCommand = new Command(MatchTypeTapped);
            roundIndex = 0;
            OpenTeamCommand = new Command(OpenTeamCommandBehaviour);

            // Refresh when comp is changed from Filter page
            MessagingCenter.Subscribe<BaseViewModel>(this, MessagingCenterMessages.CompChangedMessage, (obj) =>
                {
                    // This view model also sends CompChangedMessage from CompSelectedIndex, so it
                    // reloads after its own competition change too, with the executed flag cleared
                    // first.
                    IsLoadDataCommandExecuted = false;
                    LoadDataCommandBehaviour(null);
                });
        }

        protected override void LoadDataCommandBehaviour(object obj)
        {
            base.LoadDataCommandBehaviour(obj);
            // The load is started without being awaited, so this returns while it is still
            // running; its errors are handled inside ExecuteLoadStandingsCommand.
            ExecuteLoadStandingsCommand();
        }

        public ObservableRangeCollection<Standing> StandingsList { get; set; }

        public ObservableRangeCollection<Standing> StandingsList2 { get; set; }

        public ObservableRangeCollection<string> Comps { get; set; }

        /// <summary>
        /// Competitions in server order; CompSelectedIndex indexes into this list.
        /// </summary>
        public List<Competition> CompList;

        /// <summary>
        /// Display strings built from the filter lists and loaded into Comps on the first load
        /// only.
        /// </summary>
        public List<string> compList;

        public Command LoadStandingsCommand { get; set; }

        /// <summary>
        /// Copy of the server's fieldOrder from the latest load.
        /// </summary>
        public string[] FieldList;

        public int CurrentComp { get; set; }

        public string CurrentCompName { get; set; }

        public ObservableRangeCollection<PoolDetail> PoolList { get; set; }

        public ObservableRangeCollection<PhaseDetail> PhaseList { get; set; }

        public ObservableRangeCollection<MatchType> MatchTypeList { get; set; }

        public ObservableRangeCollection<RoundDetail> RoundList { get; set; }

        public int roundIndex;

        public DateTime StandingsUpdated;

        StackLayout _listHeader;
        public StackLayout ListHeader
        {
            get
            {
                return _listHeader;
            }
            set
            {
                SetProperty(ref _listHeader, value);
            }
        }
        ListView _itemsListView;
        public ListView ItemsListView
        {
            get
            {
                return _itemsListView;
            }
            set
            {
                SetProperty(ref _itemsListView, value);
            }
        }

        private readonly INavigation _navigation;

        private async Task ExecuteLoadStandingsCommand()
        {
            // While a load is running, later calls return at once, so a reload requested in the
            // meantime is dropped rather than queued.
            if (IsBusy)
            {
                return;
            }

            IsBusy = true;
            IsNotBusy = false;

            try
            {
                // Records whether the name held here still matches the stored competition, before
                // this load updates Settings.
                SameComp = CurrentCompName == Settings.CurrentComp;

                HostedDataService hs = new HostedDataService();

                var items = await hs.GetStandings(true);
                // Settings and the option lists change only when the response names a competition.
                // The picker, selected index and Has flags below are updated either way.
                if (items.competitionId != string.Empty)
                {
                    Settings.CurrentComp = items.competitionId;
                    Settings.CurrentPhase = items.current_phaseName;
                    Settings.CurrentMatchType = items.current_matchType;
                    Settings.CurrentPool = items.current_poolNumber.ToString();

                    // Positions are 1-based; for example, the third entry gets index 3.
                    for (var i = 0; i < items.standings.Count; i++)
                        {
                            items.standings[i].index = i + 1;
                        }
                        // The lists are rebuilt only when the new standings differ from the
                        // current ones, so a reload with unchanged standings leaves every bound
                        // list as it was.
                        if (!Compare.JsonCompare(StandingsList, items.standings))
                        {
                            PoolList.Clear();
                            PoolList.ReplaceRange(items.poolDetails);
                            PhaseList.Clear();
                            PhaseList.ReplaceRange(items.phases);
                            MatchTypeList.Clear();
                            MatchTypeList.ReplaceRange(items.matchTypes);
                            StandingsList.Clear();
                            StandingsList.ReplaceRange(items.standings);
                            StandingsList2.Clear();
                            // StandingsList2 receives the same items as StandingsList.
                            StandingsList2.ReplaceRange(items.standings);
                        }
                    }
                CompList = items.FilterLists.competitions;
                FieldList = items.fieldOrder.ToArray();
                // The competition picker is filled only while Comps is empty; later loads keep its
                // first entries.
                if (Comps.Count == 0)
                {
                    Comps.Clear();
                    compList = hs.GetFilterComps(items.FilterLists);
                    Comps.ReplaceRange(compList);
                }

                // Assigning the property runs its setter, which may switch Settings.CurrentComp
                // and broadcast a competition change if the chosen index points at a different
                // competition.
                CompSelectedIndex = hs.GetFilterCompsSelected(items.FilterLists, items.competitionId);

                // A selector is shown only when there is more than one option; for example, a
                // single pool makes HasPools false.
                HasPools = items.poolDetails.Count > 1;

                HasPhases = items.phases.Count > 1;
                HasMatchTypes = items.matchTypes.Count > 1;
            }

            catch (Exception)
            {
                // Any exception ends in the same generic alert sent under the "message" key. The
                // busy flags are still reset in finally.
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

        int compSelectedIndex;
        public int CompSelectedIndex
        {
            get { return compSelectedIndex; }
            set
            {                   
                // Only a changed index can switch competitions; setting the same value just raises
                // PropertyChanged again.
                if (compSelectedIndex != value)
                {
                    compSelectedIndex = value;
                    base.OnPropertyChanged(nameof(CompSelectedIndex));                    
                    //find our which comp is selected and bubble it up
                    if (Settings.CurrentComp != this.CompList[this.compSelectedIndex].competitionId.ToString())
                    {
                        // CompList must already be loaded and the index in range, or this lookup
                        // throws. A switch clears every stored filter, hides all selectors and
                        // empties the standings before broadcasting.
                        Settings.CurrentComp = this.CompList[this.compSelectedIndex].competitionId.ToString();
                        CurrentCompName = this.CompList[this.compSelectedIndex].competitionId.ToString();
                        ClearCurrents();
                        HasPools = false;
                        HasPhases = false;
                        HasRounds = false;
                        HasMatchTypes = false;
                        StandingsList.Clear();
                        SameComp = false;


                        // Both this view model's own subscription, which reloads, and the
                        // standings page, which rebuilds its columns, receive this message.
                        MessagingCenter.Instance.Send<BaseViewModel>(this, MessagingCenterMessages.CompChangedMessage);
                    }

                }
                else
                {
                    compSelectedIndex = value;
                    base.OnPropertyChanged(nameof(CompSelectedIndex));
                }
   
            }
        }

        ICommand poolCommand;
        public ICommand PoolCommand
        {
            get { return poolCommand; }
        }
        public ICommand OpenTeamCommand { get; }
        /// <summary>
        /// The argument must be a PoolDetail or the cast throws. Clearing all filters first leaves
        /// the chosen pool as the only stored filter before the reload.
        /// </summary>
        void PoolTapped(object s)
        {
            var poolChosen = (PoolDetail)s;

            ClearCurrents(); 

            Settings.CurrentPool = poolChosen.poolId;

            LoadStandingsCommand.Execute(null);
        }

        ICommand phaseCommand;
        public ICommand PhaseCommand
        {
            get { return phaseCommand; }
        }
        /// <summary>
        /// Same pattern as PoolTapped, keeping only the chosen phase name.
        /// </summary>
        void PhaseTapped(object s)
        {
            var phaseChosen = (PhaseDetail)s;

            ClearCurrents();

            Settings.CurrentPhase = phaseChosen.name;

            LoadStandingsCommand.Execute(null);
        }

        ICommand matchTypeCommand;
        public ICommand MatchTypeCommand
        {
            get { return matchTypeCommand; }
        }
        /// <summary>
        /// Same pattern as PoolTapped, keeping only the chosen match type.
        /// </summary>
        void MatchTypeTapped(object s)
        {
            var matchTypeChosen = (MatchType)s;

            ClearCurrents();

            Settings.CurrentMatchType = matchTypeChosen.matchType;

            LoadStandingsCommand.Execute(null);
        }

        /// <summary>
        /// Resets all six stored filter values to empty strings; the current competition is left
        /// unchanged.
        /// </summary>
        private void ClearCurrents()
        {
            Settings.CurrentPool = string.Empty;
            Settings.CurrentPhase = string.Empty;
            Settings.CurrentMatchType = string.Empty;
            Settings.CurrentDate = string.Empty;
            Settings.CurrentRound = string.Empty;
            Settings.CurrentRoundName = string.Empty;
        }

        /// <summary>
        /// Only teamId is copied into a new Team for the roster page. A null or non-Standing
        /// argument does nothing, and the push is not awaited.
        /// </summary>
        private void OpenTeamCommandBehaviour(object obj)
        {
            var standing = obj as Standing;
            if (standing == null) return;
            var team = new Team
            {
                teamId = standing.teamId
            };
            _navigation.PushModalAsync(new TeamRosterPage(team));
        }
    }
}
