using System.Linq;
using Xunit;

namespace MiveTra.Tests
{
    public class ScheduleTests
    {
        [Fact]
        public void StartPageShowsFiveTranslatedTabsAndTheSchedule()
        {
            var app = AppHarness.Start();
            var screen = app.Render();
            Assert.Contains("tabs: [Schedule] | Standings | Teams | Leaders | News", screen);
            Assert.Contains("Harbour Hawks  *48*  -  *67*  Riverside Rams", screen);
            Assert.Equal("", app.Alerts.ToString());
        }

        [Fact]
        public void ScheduleNamesPlaceholdersMarksPostponedAndStepsRounds()
        {
            var app = AppHarness.Start();
            var vm = app.TopModel<ScheduleViewModel>();
            var live = vm.MatchList.Single(m => m.matchId == 1005);
            Assert.True(live.IsLive);
            Assert.Equal(new[] { "48", "67" }, live.competitors.Select(c => c.scoreString));
            Assert.Equal("Round 3", vm.CurrentRound);

            app.Do("tap NextRound");
            Assert.Equal("Round 4", vm.CurrentRound);
            Assert.False(vm.ShowNextRound);
            Assert.Equal("BYE", vm.MatchList.Single(m => m.matchId == 1009).competitors[1].teamName);
            Assert.Equal("TBD", vm.MatchList.Single(m => m.matchId == 1010).competitors[1].teamName);

            app.Do("tap PreviousRound");
            app.Do("tap PreviousRound");
            var postponed = vm.MatchList.Single(m => m.matchId == 1004);
            Assert.True(postponed.IsPostponed);
            Assert.Equal("Postponed", postponed.postponedStatus);
            Assert.Equal(new[] { "80", "44" }, vm.MatchList.Single(m => m.matchId == 1003).competitors.Select(c => c.scoreString));

            app.Do("pick DatePicker 1");
            Assert.Equal("2026-12-06", Settings.CurrentDate);
            Assert.Equal(new[] { 1004 }, vm.MatchList.Select(m => m.matchId));
        }

        [Fact]
        public void FiltersAndCompetitionPickerReloadTheSelection()
        {
            var app = AppHarness.Start();
            var vm = app.TopModel<ScheduleViewModel>();
            app.Do("tap Friendly");
            Assert.Equal(new[] { 1012, 1013 }, vm.MatchList.Select(m => m.matchId));
            Assert.Equal("Cancelled", vm.MatchList[0].postponedStatus);

            app.Do("tap Pool B");
            Assert.Equal(new[] { 2003 }, vm.MatchList.Select(m => m.matchId));

            app.Do("pick CompetitionPicker 1");
            Assert.Equal("102", Settings.CurrentComp);
            Assert.Equal("Semi Finals", vm.CurrentRound);
            Assert.Equal(new[] { 3001, 3002 }, vm.MatchList.Select(m => m.matchId));
            app.Do("tab Teams");
            Assert.Equal(4, app.TopModel<TeamsViewModel>().Teams.Count);
        }

        [Fact]
        public void FeedDownShowsTheLoadAlert()
        {
            var app = AppHarness.Start(AppHarness.ClosedUrl);
            Assert.Contains("[alert] Error: Unable to load items. [OK]", app.Alerts.ToString());
            Assert.Empty(app.TopModel<ScheduleViewModel>().MatchList);
        }
    }
}
