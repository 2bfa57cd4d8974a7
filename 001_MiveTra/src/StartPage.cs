/*
 * Builds the app's tab bar and loads each tab's data when it is selected. The constructor adds one
 * NavigationPage per enabled GlobalVariables flag, always in the order schedule, standings, teams,
 * leaders, news, with a translated title and, only on iOS, an icon. On each tab change, the root
 * page of the selected stack is lazily built and its view model's load command runs if it can
 * execute.
 */
using System.Linq;

using Xamarin.Forms;

using MiveTra.Core.Views;
using MiveTra.Core.Helpers;

namespace MiveTra
{
    public class StartPage : ExtendedTab
    {
        public StartPage()
        {
            if (GlobalVariables.ShowSchedule)
            {
                var schedulePage = new NavigationPage(new SchedulePage());
                // Icons are set only on iOS, so other platforms show the title alone.
                if (Device.RuntimePlatform == Device.iOS) schedulePage.Icon = "tab_schedule.png";             
                schedulePage.Title = "Schedule".Translate();
                Children.Add(schedulePage);
            }

            if (GlobalVariables.ShowStandings)
            {
                var standingsPage = new NavigationPage(new StandingsPage());
                if (Device.RuntimePlatform == Device.iOS) standingsPage.Icon = "tab_standings.png";    
                standingsPage.Title = "Standings".Translate();
                Children.Add(standingsPage);
            }

            if (GlobalVariables.ShowTeams)
            {
                var teamsPage = new NavigationPage(new TeamsPage());
                if (Device.RuntimePlatform == Device.iOS) teamsPage.Icon = "tab_teams.png";
                teamsPage.Title = "Teams".Translate();
                Children.Add(teamsPage);
            }

            if (GlobalVariables.ShowLeaders)
            {
                var leadersPage = new NavigationPage(new LeadersPage());
                if (Device.RuntimePlatform == Device.iOS) leadersPage.Icon = "tab_leaders.png";
                leadersPage.Title = "Leaders".Translate();
                Children.Add(leadersPage);
            }

            if (GlobalVariables.ShowNews)
            {
                var newsPage = new NavigationPage(new NewsListPage());
                if (Device.RuntimePlatform == Device.iOS) newsPage.Icon = "tab_news.png";
                newsPage.Title = "News".Translate();
                Children.Add(newsPage);
            }

        }


        protected override void OnCurrentPageChanged()
        {
            base.OnCurrentPageChanged();
            // Every child added here is a NavigationPage, so the cast succeeds. First() takes the
            // root page of the stack, not the page currently on top, so a pushed detail page does
            // not change which view model is loaded.
            BasePage currentPage = (CurrentPage as NavigationPage).Navigation.NavigationStack.First() as BasePage;
            // Building the view is deferred until its tab is first shown, instead of happening in
            // the constructor.
            currentPage?.LazyLoadView();
            BaseViewModel vm = currentPage?.BindingContext as BaseViewModel;
            if (vm == null)
                return;
            // The load runs on every switch to this tab, not only the first, whenever CanExecute
            // allows it.
            if (vm.LoadDataCommand.CanExecute(null))
                vm.LoadDataCommand.Execute(null);
        }


    }
}
