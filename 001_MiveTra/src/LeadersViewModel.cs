/*
 * Loads a competition's leaderboards and exposes them as titled blocks plus a competition
 * dropdown. ExecuteLoadLeadersCommand fetches the data, walks the stat names the feed lists, reads
 * each matching Leaders list by reflection, reformats and trims it, then replaces LeadersDataList.
 * Setting CompSelectedIndex to a competition other than the saved one stores it in Settings,
 * clears the saved filters and broadcasts CompChangedMessage, which this view model also receives
 * and answers by reloading. IsBusy keeps loads from overlapping.
 */
using MiveTra.Core.Helpers;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Threading.Tasks;
using Xamarin.Forms;
using System.Linq;
using Xamarin.Forms.Internals;
using MiveTra.Core.Services;
using Plugin.Connectivity;
using MiveTra.Core.Messages;

namespace MiveTra
{
    //Leaders ViewModel
    public class LeadersViewModel : BaseViewModel
    {
        //Load LeadersCommand
        public Command LoadLeadersCommand { get; set; }

        //Local Variables
        public List<Competition> CompList;
        /// <summary>
        /// Dropdown names; CompSelectedIndex is used as an index into CompList, not into these
        /// strings, so an index past CompList's end throws.
        /// </summary>
        public List<string> compList;
        public string[] FieldList;
        IAppConfigService AppConfigService;

        public ObservableRangeCollection<Leaders> LeadersList { get; set; }

        public ObservableRangeCollection<string> Comps { get; set; }
        private int compSelectedIndex;

        public int CurrentComp { get; set; }
        public string CurrentCompName { get; set; }

        public ObservableRangeCollection<LeadersBlockContent> LeadersData { get; set; }
        public ObservableRangeCollection<LeadersBlockContent> LeadersDataList { get; set; }

        public LeadersViewModel()
        {
            AppConfigService = DependencyService.Get<IAppConfigService>();

            Title = "Leaders".Translate();

            Comps = new ObservableRangeCollection<string>();

            //Load Leaders Command
            LoadLeadersCommand = new Command(async () => await ExecuteLoadLeadersCommand());
            LeadersData = new ObservableRangeCollection<LeadersBlockContent>();

            LeadersDataList = new ObservableRangeCollection<LeadersBlockContent>();

            // The page is reported busy until the first load finishes and the finally block sets
            // IsNotBusy.
            IsNotBusy = false;

            inOT = false;

            // Any BaseViewModel sending this message, including this one from CompSelectedIndex,
            // clears the executed flag and reloads.
            MessagingCenter.Subscribe<BaseViewModel>(this, MessagingCenterMessages.CompChangedMessage, (obj) =>
            {
                IsLoadDataCommandExecuted = false;

                LoadDataCommandBehaviour(null);
            });

        }

        protected override void LoadDataCommandBehaviour(object obj)
        {
            base.LoadDataCommandBehaviour(obj);
            // The task is not awaited; errors inside it are caught by its own try block.
            ExecuteLoadLeadersCommand();
        }

        //Execute LoadLeaders Command
        private async Task ExecuteLoadLeadersCommand()
        {
            // A call made while a load is running returns at once without loading.
            if (IsBusy)
                return;

            IsBusy = true;
            IsNotBusy = false;
            try
            {
                HostedDataService hs = new HostedDataService();

                //Get the Leaders list from the Service
                CompLeaders compLeadersList = await hs.GetCompLeaders(true);
                
                CompList = compLeadersList.FilterLists.competitions;

                FieldList = compLeadersList.fields.ToArray();

                Leaders currentLeader = compLeadersList.leaders;

                // Cleared on each load so blocks from the previous competition do not remain; the
                // page sees the change when LeadersDataList is replaced.
                LeadersData.Clear();

                foreach (string field in FieldList)
                {
                    // Field names must equal a Leaders property name exactly; a missing property
                    // or a null list throws and ends in the error alert.
                    List<LeaderDetails> currentLeaderList = (List<LeaderDetails>)currentLeader.GetType().GetRuntimeProperty(field).GetValue(currentLeader);

                    foreach (var item in currentLeaderList)
                    {
                        // Only values above zero are rewritten, so "0" stays unchanged and is
                        // removed below; a non-numeric value throws and aborts the whole load.
                        // The feed writes decimals with a dot whatever the device's culture.
                        if (field.IndexOf("Percent") > 0 && Double.Parse(item.value, CultureInfo.InvariantCulture) > 0) {

                            // E.g. "0.1234" becomes 12.34, rounded to 12.3, shown as "12.3%".
                            var s = Math.Round(Double.Parse(item.value, CultureInfo.InvariantCulture) * 100, 1);

                            item.value = s.ToString() + "%";
                        }

                        if (field.IndexOf("Minute") > 0 && Double.Parse(item.value, CultureInfo.InvariantCulture) > 0) {

                            item.value = item.value.Replace(".", ":");
                        }
                    }

                    // Only the exact text "0" is dropped; a value such as "0.0" survives.
                    currentLeaderList.RemoveAll(item => item.value == "0");

                    LeadersBlockContent leaders = new LeadersBlockContent();

                    // Key built from the configured sport and the field name, e.g.
                    // STAT_PERSONCOMP_<sport>_sGoals_NAME.
                    leaders.Title = ("STAT_PERSONCOMP_" + AppConfigService.Config.DataFeedSettings.Sport + "_" + field + "_NAME").Translate();

                    leaders.Leaders = currentLeaderList.Take(10).ToList();

                    if (leaders.Leaders.Count() > 0) {
                        LeadersData.Add(leaders);
                    }
                }

                LeadersDataList.ReplaceRange(LeadersData.ToList());

                // Supporting Carousel View behaviour for smooth loop scrolling
                if (LeadersDataList.Count > 1)
                {
                    Position = LeadersDataList.Count - 1;

                    await DelayCarousel(500);
                }

                //Populate the Comps List dropdown with names AND select the corresponding comp
                if (Comps.Count == 0)
                {
                    Comps.Clear();
                    compList = hs.GetFilterComps(compLeadersList.FilterLists);
                    Comps.ReplaceRange(compList);
                }

                // Setting the feed's competition here runs the setter, which saves and broadcasts
                // a change whenever it differs from Settings.CurrentComp.
                CompSelectedIndex = hs.GetFilterCompsSelected(compLeadersList.FilterLists, compLeadersList.competitionId);
            }
            catch (Exception)
            {
                // Any failure above, including parse or reflection errors, surfaces only as this
                // generic alert.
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

        public int CompSelectedIndex
        {
            get { return compSelectedIndex; }
            set
            {
                // Both branches store the value and raise PropertyChanged, so setting the same
                // index still notifies the view.
                if (compSelectedIndex != value)
                {
                    compSelectedIndex = value;
                    OnPropertyChanged("CompSelectedIndex");

                    //Check if the Competition has changed
                    if (Settings.CurrentComp != CompList[compSelectedIndex].competitionId.ToString())
                    {
                        //If so save the new selected
                        Settings.CurrentComp = CompList[compSelectedIndex].competitionId.ToString();
                        CurrentCompName = CompList[compSelectedIndex].name;

                        //And Reset all the things that need resetting to load new Comp Data
                        ClearCurrents();

                        SameComp = false;

                        MessagingCenter.Instance.Send<BaseViewModel>(this, MessagingCenterMessages.CompChangedMessage);
                    }
                }
                else
                {
                    compSelectedIndex = value;
                    OnPropertyChanged("CompSelectedIndex");
                }
            }
        }

        /// <summary>
        /// Empties the saved pool, phase, match type, date and round so choices made for the
        /// previous competition do not carry into the new one.
        /// </summary>
        void ClearCurrents()
        {
            Settings.CurrentPool = string.Empty;
            Settings.CurrentPhase = string.Empty;
            Settings.CurrentMatchType = string.Empty;
            Settings.CurrentDate = string.Empty;
            Settings.CurrentRound = string.Empty;
        }
    }
}
