/*
 * View model for the teams list. It loads teams and competition filters from HostedDataService
 * into observable lists, and it opens a team's roster page when LoadTeam runs with a Team.
 * Choosing another competition through CompSelectedIndex stores it in Settings, clears the round
 * and date, empties the list and broadcasts CompChangedMessage. Its own subscription to that
 * message then reloads. IsBusy makes an overlapping load return at once.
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
using MiveTra.Core.Messages;

namespace MiveTra
{

    public class TeamsViewModel : BaseViewModel
    {
        public TeamsViewModel(INavigation navigation)
		{
			Title = "Teams".Translate();
			this.Teams = new ObservableRangeCollection<Team>();
            Comps = new ObservableRangeCollection<string>();

            // Wraps an async lambda, so Execute returns before the teams are loaded.
            LoadTeamsCommand = new Command(async () => await ExecuteLoadTeamsCommand());
            loadTeam = new Command(LoadTeamTapped);


            _navigation = navigation;

            // Refresh when comp is changed from Filter page
            MessagingCenter.Subscribe<BaseViewModel>(this, MessagingCenterMessages.CompChangedMessage, (obj) =>
                {
                    // This subscription also receives the message this view model sends from
                    // CompSelectedIndex, so its own competition switch triggers a reload.
                    IsLoadDataCommandExecuted = false;
                    LoadDataCommandBehaviour(null);
                });
        }

        protected override void LoadDataCommandBehaviour(object obj)
        {
            base.LoadDataCommandBehaviour(obj);
            // Started without being awaited; failures are turned into an alert inside
            // ExecuteLoadTeamsCommand.
            ExecuteLoadTeamsCommand();
        }

        public ObservableRangeCollection<Team> Teams { get; set; }

        public ObservableRangeCollection<string> Comps { get; set; }

        public List<Competition> CompList;

        public List<string> compList;

        public Command LoadTeamsCommand { get; set; }

        public int CurrentComp { get; set; }

        public DateTime TeamsUpdated;

        public INavigation _navigation;

        private async Task ExecuteLoadTeamsCommand()
        {
            // A load already in progress makes later calls return at once, so a reload requested
            // meanwhile is dropped.
            if (IsBusy)
            {
                return;
            }

            IsBusy = true;
            IsNotBusy = false;

            try
            {
                var ds = new HostedDataService();

                var data = await ds.GetTeams(true);

                // Teams get 1-based positions in server order; for example, the first team gets
                // index 1.
                for (var i = 0; i < data.teams.Count; i++)
                {
                    data.teams[i].index = i + 1;
                }

                // The bound list is replaced only when the new teams differ from the current ones.
                if (!Compare.JsonCompare(Teams, data.teams))
                {
                    Teams.Clear();
                    Teams.ReplaceRange(data.teams);
                }

                CompList = data.FilterLists.competitions;

                // The competition picker is filled only while Comps is empty, so later loads keep
                // its first entries.
                if (Comps.Count == 0)
                {
                    Comps.Clear();
                    compList = ds.GetFilterComps(data.FilterLists);
                    Comps.ReplaceRange(compList);
                }

                // Assigning the index may switch competitions and broadcast a change through the
                // setter below.
                CompSelectedIndex = ds.GetFilterCompsSelected(data.FilterLists, data.competitionId);
            }

            catch (Exception)
            {
                // Any exception ends in a generic alert; finally still clears the busy state.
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
                // Only a changed index can switch competitions; the same value just raises
                // PropertyChanged again.
                if (compSelectedIndex != value)
                {
                    compSelectedIndex = value;
                    base.OnPropertyChanged(nameof(CompSelectedIndex));
                    //find our which comp is selected and bubble it up
                    if (Settings.CurrentComp != this.CompList[this.compSelectedIndex].competitionId.ToString())
                    {
                        // CompList must be loaded and the index in range, or this throws. Unlike
                        // the standings view model, only the round and date are cleared here.
                        Settings.CurrentComp = this.CompList[this.compSelectedIndex].competitionId.ToString();
                        Settings.CurrentRound = string.Empty;
                        Settings.CurrentDate = string.Empty;
                        Teams.Clear();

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
        ICommand loadTeam;
        public ICommand LoadTeam
        {
            get { return loadTeam; }
        }
        /// <summary>
        /// The argument must be a Team or the cast throws; the modal push is not awaited.
        /// </summary>
        void LoadTeamTapped(object s)
        {
            var teamChosen = (Team)s;

            _navigation.PushModalAsync(new TeamRosterPage(teamChosen));
        }
    }
}
