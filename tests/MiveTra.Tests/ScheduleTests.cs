/*
 * Schedule screen checks over the harness feed. They cover the start page tabs and scores, round
 * and date stepping, placeholder team names, postponed and cancelled marks, phase filters and the
 * competition picker. Each test drives one harness through a sequence of picks and taps against a
 * single ScheduleViewModel, so every step depends on the selection the step before left behind.
 * Settings keeps the current date and competition across those steps.
 */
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
            // An empty Alerts log means the start raised no error dialog.
            Assert.Equal("", app.Alerts.ToString());
        }

        [Fact]
        public void ScheduleNamesPlaceholdersMarksPostponedAndStepsRounds()
        {
            var app = AppHarness.Start();
            var vm = app.TopModel<ScheduleViewModel>();
            var live = vm.MatchList.Single(m => m.matchId == 1005);
            // At start the current round is round 3, whose live match shows its running scores.
            Assert.True(live.IsLive);
            Assert.Equal(new[] { "48", "67" }, live.competitors.Select(c => c.scoreString));
            Assert.Equal("Round 3", vm.CurrentRound);

            // A picked date the next round does not play on gives way to that round's first date.
            app.Do("pick DatePicker 1");
            Assert.Equal(new[] { 1006 }, vm.MatchList.Select(m => m.matchId));
            // Round 4 is the last round, so the next-round arrow hides, and the stored current
            // date moves to that round's first date.
            app.Do("tap NextRound");
            Assert.Equal("Round 4", vm.CurrentRound);
            Assert.False(vm.ShowNextRound);
            Assert.Equal("2026-12-20", Settings.CurrentDate);
            Assert.Equal(new[] { 1008, 1009 }, vm.MatchList.Select(m => m.matchId));
            // A missing opponent appears as BYE in one match and as TBD in a match on the next
            // date.
            Assert.Equal("BYE", vm.MatchList.Single(m => m.matchId == 1009).competitors[1].teamName);
            app.Do("pick DatePicker 1");
            Assert.Equal("TBD", vm.MatchList.Single(m => m.matchId == 1010).competitors[1].teamName);

            // Two steps back from round 4 reach a completed match, which shows its final scores.
            app.Do("tap PreviousRound");
            app.Do("tap PreviousRound");
            Assert.Equal(new[] { "80", "44" }, vm.MatchList.Single(m => m.matchId == 1003).competitors.Select(c => c.scoreString));

            // The next date in that round holds a postponed match, and the stored date follows the
            // pick.
            app.Do("pick DatePicker 1");
            Assert.Equal("2026-12-06", Settings.CurrentDate);
            var postponed = vm.MatchList.Single(m => m.matchId == 1004);
            Assert.True(postponed.IsPostponed);
            Assert.Equal("Postponed", postponed.postponedStatus);
        }

        [Fact]
        public void FiltersAndCompetitionPickerReloadTheSelection()
        {
            var app = AppHarness.Start();
            var vm = app.TopModel<ScheduleViewModel>();
            // Friendlies are played in round 1 only, so no round arrows lead to an empty selection.
            app.Do("tap Friendly");
            // Only match 1012 is a friendly, and it is marked Cancelled. With a single round, the
            // round arrows are hidden.
            Assert.Equal(new[] { 1012 }, vm.MatchList.Select(m => m.matchId));
            Assert.Equal("Cancelled", vm.MatchList[0].postponedStatus);
            Assert.False(vm.HasRounds);

            // Pool B switches phase within the same competition, reloading the list in place.
            app.Do("tap Pool B");
            Assert.Equal(new[] { 2003 }, vm.MatchList.Select(m => m.matchId));

            // Picking competition 1 stores its id 102 and loads that competition's matches, which
            // the Final filter then narrows.
            app.Do("pick CompetitionPicker 1");
            Assert.Equal("102", Settings.CurrentComp);
            Assert.Equal(new[] { 3001, 3002 }, vm.MatchList.Select(m => m.matchId));
            Assert.False(vm.HasRounds);
            app.Do("tap Final");
            Assert.Equal(new[] { 3003 }, vm.MatchList.Select(m => m.matchId));

            // Teams changes the competition but keeps the cup's phase, which the league does not have.
            app.Do("tab Teams");
            // The Schedule model is the same instance after the tab switch, so vm shows the reload
            // caused by the competition pick made on Teams.
            Assert.Equal(4, app.TopModel<TeamsViewModel>().Teams.Count);
            app.Do("pick CompetitionPicker 0");
            app.Do("tab Schedule");
            Assert.Equal(new[] { 1005 }, vm.MatchList.Select(m => m.matchId));

            // After a competition pick on Schedule, each answer's own dates are offered and selected.
            app.Do("pick CompetitionPicker 1");
            app.Do("pick CompetitionPicker 0");
            app.Do("pick DatePicker 1");
            app.Do("tap Pool A");
            // DateList and DateSelectedIndex move together, and the > button steps one date
            // forward.
            Assert.Equal("Sun, 13 December 2026", vm.DateList[vm.DateSelectedIndex]);
            app.Do("tap >");
            Assert.Equal("Sun, 20 December 2026", vm.DateList[vm.DateSelectedIndex]);
            app.Do("pick DatePicker 1");
            Assert.Equal(new[] { 1010 }, vm.MatchList.Select(m => m.matchId));
            app.Do("tap Friendly");
            // Switching to the Friendly filter selects the first date of that answer, and the next
            // pick advances one date.
            Assert.Equal("Sun, 29 November 2026", vm.DateList[vm.DateSelectedIndex]);
            app.Do("pick DatePicker 1");
            Assert.Equal("Mon, 30 November 2026", vm.DateList[vm.DateSelectedIndex]);
            Assert.Equal("", app.Alerts.ToString());
        }

        [Fact]
        public void FeedDownShowsTheLoadAlert()
        {
            // The harness is started on a feed address expected to refuse connections, so the
            // schedule load shows the alert and leaves the match list empty.
            var app = AppHarness.Start(AppHarness.ClosedUrl);
            Assert.Contains("[alert] Error: Unable to load items. [OK]", app.Alerts.ToString());
            Assert.Empty(app.TopModel<ScheduleViewModel>().MatchList);
        }
    }
}
