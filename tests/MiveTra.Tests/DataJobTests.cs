/*
 * End-to-end checks driven through AppHarness. The harness starts the app, performs text commands
 * such as tab, tap, swipe and pick on named controls, and exposes the top view model and a text
 * rendering of the screen. Each test starts from the harness sample feed and asserts both on view
 * model collections and on rendered lines. Two tests change process-wide state, the ShowSchedule
 * flag and the current culture, which carries across harness starts made later in the same test.
 */
using System.Globalization;
using System.Linq;
using Xamarin.Forms;
using Xunit;

namespace MiveTra.Tests
{
    public class DataJobTests
    {
        [Fact]
        public void StandingsRankTheTableInFieldOrder()
        {
            var app = AppHarness.Start();
            app.Do("tab Standings");
            var vm = app.TopModel<StandingsViewModel>();
            // Indexes follow table position starting at 1. The field list fixes the column order,
            // which the rendered header shows as P, W, L, PF, PA, PTS and Last 5.
            Assert.Equal(new[] { 1, 2, 3, 4 }, vm.StandingsList.Select(s => s.index));
            Assert.Equal(new[] { "Harbour Hawks", "Valley Vipers", "Northside Rockets", "Riverside Rams" }, vm.StandingsList.Select(s => s.teamNameInternational));
            Assert.Equal(new[] { "matchesPlayed", "matchesWon", "matchesLost", "pointsFor", "pointsAgainst", "points", "last5" }, vm.FieldList);
            Assert.Contains("#  Teams  *P*  *W*  *L*  *PF*  *PA*  *PTS*  *Last 5*", app.Render());
            // A team row renders its field values in that same column order, with last5 appearing
            // as a string of results.
            Assert.Contains("Harbour Hawks  2  1  1  157  151  3  WL", app.Render());

            // Tapping the Friendly filter reloads the list of the same view model, so vm stays
            // valid and now leads with a different team.
            app.Do("tap Friendly");
            Assert.Equal(new[] { "Riverside Rams", "Harbour Hawks" }, vm.StandingsList.Take(2).Select(s => s.teamNameInternational));
        }

        [Fact]
        public void StandingsFillOnAFirstLoadWithNoCompetitionStored()
        {
            AppHarness.StartPlatform();
            // With ShowSchedule off, the app is expected to open on standings, fill four rows and
            // store competition 101 even though no competition was saved before.
            GlobalVariables.ShowSchedule = false;
            try
            {
                var app = AppHarness.Start();
                var vm = app.TopModel<StandingsViewModel>();
                Assert.Equal(4, vm.StandingsList.Count);
                Assert.Equal("101", Settings.CurrentComp);
            }
            finally
            {
                // ShowSchedule is static, so it is restored in finally; the tests that run after
                // this one expect the schedule again.
                GlobalVariables.ShowSchedule = true;
            }
        }

        [Fact]
        public void TeamsListTheCompetitionsTeamsInOrder()
        {
            var app = AppHarness.Start();
            app.Do("tab Teams");
            var vm = app.TopModel<TeamsViewModel>();
            // Teams are numbered 1 to 6 in list order, and both competitions in the feed are
            // offered in the picker.
            Assert.Equal(Enumerable.Range(1, 6), vm.Teams.Select(t => t.index));
            Assert.Equal("Summit Suns", vm.Teams[5].teamName);
            Assert.Equal(new[] { "National League 2026", "Winter Cup 2026" }, vm.Comps);
        }

        [Fact]
        public void RosterOpensFromTeamsAndStandings()
        {
            var app = AppHarness.Start();
            app.Do("tab Teams");
            // List rows are zero-based. Row 1 on Teams opens the roster modally, and CloseButton
            // pops it, leaving the modal stack empty.
            app.Do("tap TeamsListView 1");
            var roster = app.TopModel<Roster>();
            Assert.Equal("Northside Rockets", roster.team.teamName);
            Assert.Equal(6, roster.players.Count);
            app.Do("tap CloseButton");
            Assert.Empty(app.App.MainPage.Navigation.ModalStack);

            app.Do("tab Standings");
            // Row 2 of the standings is the third-ranked team, the same team as row 1 on Teams, so
            // both routes reach one roster.
            app.Do("tap ListView 2");
            Assert.Equal("Northside Rockets", app.TopModel<Roster>().team.teamName);
        }

        [Fact]
        public void LeadersFormatPercentsAndMinutesDropZerosAndKeepTopTen()
        {
            var app = AppHarness.Start();
            app.Do("tab Leaders");
            var vm = app.TopModel<LeadersViewModel>();
            Assert.Equal(new[] { "Points", "Rebounds", "Assists", "Steals", "Blocks", "Field Goal %", "Minutes" }, vm.LeadersDataList.Select(b => b.Title));
            // After zero values are dropped, every board keeps one to ten leaders, and the points
            // board fills all ten.
            Assert.All(vm.LeadersDataList, b => Assert.InRange(b.Leaders.Count, 1, 10));
            Assert.Equal(10, vm.LeadersDataList[0].Leaders.Count);
            Assert.DoesNotContain(vm.LeadersDataList.SelectMany(b => b.Leaders), l => l.value == "0");
            // Board 5 shows a percentage with one decimal place, and board 6 shows minutes as
            // minutes:seconds.
            Assert.Equal("93.1%", vm.LeadersDataList[5].Leaders[0].value);
            Assert.Equal("78:48", vm.LeadersDataList[6].Leaders[0].value);
            Assert.Equal(0, vm.Position);
            // Position starts at 0. Swiping the carousel to index 6 moves the render's > marker
            // onto the minutes board.
            app.Do("swipe LeadersCarousel 6");
            Assert.Contains("> Alex Archer  Harbour Hawks  *78:48*", app.Render());

            // The feed writes decimals with a dot, also for a device whose culture uses a comma.
            var german = AppHarness.Start();
            // The culture is set after this harness starts but before the Leaders tab loads. The
            // percentage is therefore formatted with a comma even though the feed value was parsed
            // from a dot.
            CultureInfo.CurrentCulture = CultureInfo.GetCultureInfo("de-DE");
            german.Do("tab Leaders");
            Assert.Equal("93,1%", german.TopModel<LeadersViewModel>().LeadersDataList[5].Leaders[0].value);
        }

        [Fact]
        public void NewsTabListsVideosAndArticlesAndOpensThem()
        {
            var app = AppHarness.Start();
            app.Do("tab News");
            var vm = app.TopModel<FeedViewModel>();
            // The news feed loads asynchronously, so the test waits for articles before reading
            // either list.
            app.WaitFor(() => vm.FeedItems.Count > 0);
            Assert.Equal(new[] { "Winter Cup semi finals", "Round 2 top plays", "Rockets beat Hawks in overtime" }, vm.VideoFeedItems.Select(v => v.Title));
            // A video Link holds only an id. Opening the video renders a full watch URL built from
            // that id.
            Assert.Equal("mvt0003", vm.VideoFeedItems[0].Link);
            Assert.Equal(new[] { "Hawks and Rams meet in round 3", "Winter Cup final set", "Rockets v Rams postponed" }, vm.FeedItems.Select(n => n.Title));
            Assert.Equal("https://news.example/img/cup.jpg", vm.FeedItems[1].Image);

            // Tapping an article pushes its detail page, which shows the article body. Back
            // returns to the list before the video row is tapped.
            app.Do("tap NewsListView 1");
            Assert.IsType<NewsDetailPage>(app.Screen.Top);
            Assert.Contains("Suns and Eagles will meet in the final.", app.Render());
            app.Do("back");
            app.Do("tap VideoListView 2");
            Assert.IsType<VideoDetailPage>(app.Screen.Top);
            Assert.Contains("https://www.youtube.com/watch?v=mvt0001", app.Render());
        }
    }
}
