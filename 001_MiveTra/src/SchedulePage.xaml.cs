/*
 * Code-behind for the schedule list. It binds a ScheduleViewModel and reloads matches every 25
 * seconds through that view model's command. When a match is tapped, it opens a modal page chosen
 * by the match's status.
 */
using System;

using Xamarin.Forms;
using Newtonsoft.Json;
using Xamarin.Forms.Xaml;
using Plugin.Connectivity;
using MiveTra.Core.Views;
using MiveTra.Core.Helpers;

namespace MiveTra
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SchedulePage : BasePage
	{
        ScheduleViewModel viewModel;

		public SchedulePage() : base(false)
		{
			BindingContext = viewModel = new ScheduleViewModel();

            matchesListView.ItemSelected += OnItemSelected;

            // The callback always returns true, so the timer repeats every 25 seconds with no stop
            // condition here.
            Device.StartTimer(TimeSpan.FromSeconds(25), () =>
            {
                viewModel.LoadMatchesCommand.Execute(null);
                return true;
            });
		}

        async void OnItemSelected(object sender, SelectedItemChangedEventArgs args)
        {
            Match m = args.SelectedItem as Match;

            // ListView raises ItemSelected with a null item when the selection is cleared, so that
            // case is ignored.
            if (m == null)
                return;

            App.currentMatch = m;

            // Any status other than SCHEDULED or IN_PROGRESS, including null, falls through to the
            // summary page.
            if (m.matchStatus == "SCHEDULED")
            {
                await Navigation.PushModalAsync(new MatchScheduledPage(m), false);
            }
            else if (m.matchStatus == "IN_PROGRESS")
            {
                await Navigation.PushModalAsync(new MatchLivePage(m), false);
            }
            else
            {
                await Navigation.PushModalAsync(new MatchSummaryPage(m), false);
            }



            viewModel.ListViewSelectedItem = null;
        }


    }
}
