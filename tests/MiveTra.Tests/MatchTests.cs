/*
 * Match screen checks against the harness feed. They cover a completed round-one match reached by
 * stepping back two rounds, a preview reached by picking another date, and the live match in the
 * first row at start. OpenRoundOneMatch drives the harness to the completed match and waits until
 * its period buttons exist, because the match data arrives asynchronously. The tests then assert
 * on the match view models and the rendered screen.
 */
using System.Linq;
using Xunit;

namespace MiveTra.Tests
{
    public class MatchTests
    {
        static AppHarness OpenRoundOneMatch()
        {
            var app = AppHarness.Start();
            app.Do("tap PreviousRound");
            app.Do("tap PreviousRound");
            app.Do("tap matchesListView 0");
            var vm = app.TopModel<MatchCompleteViewModel>();
            // Waits on the period buttons before returning, so callers read a loaded model.
            app.WaitFor(() => vm.PeriodButtons.Count > 0);
            return app;
        }

        [Fact]
        public void SummaryShowsOvertimePeriodsAndComparisonBars()
        {
            var vm = OpenRoundOneMatch().TopModel<MatchCompleteViewModel>();
            Assert.True(vm.inOT);
            // Going to overtime adds OT1 before the total column T, and the period buttons gain an
            // OT button. The all-periods button starts active.
            Assert.Equal(new[] { "1", "2", "3", "4", "OT1", "T" }, vm.HomePeriodScores.Select(p => p.periodName));
            Assert.Equal(new[] { "Q1", "Q2", "Q3", "Q4", "OT" }, vm.PeriodButtons.Where(b => b.IsVisible).Select(b => b.title));
            Assert.True(vm.AllPeriodButtonActive);
            // Play-by-play leaves out actions of type clock, pass, game and period.
            Assert.DoesNotContain(vm.PlayByPlayData, p => new[] { "clock", "pass", "game", "period" }.Contains(p.actionType));
            Assert.Equal(9, vm.ComparisonStats.Count);
            Assert.Equal(new[] { "Field Goal %", "Three Point %", "Free Throw %" }, vm.ComparisonStats.Where(s => s.IsPercent).Select(s => s.title));
            // The first of the nine comparison rows holds both team totals as numbers, 77 for
            // team1 and 107 for team2.
            Assert.Equal((77, 107), (vm.ComparisonStats[0].team1, vm.ComparisonStats[0].team2));
        }

        [Fact]
        public void BoxScoreOrdersStartersPositionShirtAndTogglesTeams()
        {
            var app = OpenRoundOneMatch();
            var vm = app.TopModel<MatchCompleteViewModel>();
            // The expected sequence is the box-score sort for competitor 1, which is current when
            // the match opens.
            Assert.Equal(new[] { "Carl Carter", "Dan Dale", "Alex Archer", "Ben Baker", "Eli Evans", "Finn Fisher" }, vm.BoxscoreDetails.Select(b => b.playerName));
            Assert.True(vm.Competitor1.current);
            app.Do("tap Box Score");
            // AwayTeamButton makes competitor 2 current and reloads the box score for that side.
            // Its totals row sums the minutes to 129:23 and the points to 107.
            app.Do("tap AwayTeamButton");
            Assert.True(vm.Competitor2.current);
            Assert.False(vm.Competitor1.current);
            Assert.Equal("Ivan Irwin", vm.BoxscoreDetails[0].playerName);
            Assert.Contains("Totals*        129:23  107", app.Render());
        }

        [Fact]
        public void PeriodButtonsShowOnePeriodOrAll()
        {
            var app = OpenRoundOneMatch();
            var vm = app.TopModel<MatchCompleteViewModel>();
            var all = vm.PlayByPlayData.Count;
            app.Do("tap Play by Play");
            // Tapping OT keeps only overtime actions and marks the OT button current.
            // AllPeriodsButton restores the full count taken before.
            app.Do("tap OT");
            Assert.All(vm.PlayByPlayData, p => Assert.Equal("OVERTIME", p.periodType));
            Assert.All(vm.PeriodButtons.Where(b => b.title == "OT"), b => Assert.True(b.current));
            Assert.False(vm.AllPeriodButtonActive);
            app.Do("tap AllPeriodsButton");
            Assert.Equal(all, vm.PlayByPlayData.Count);
        }

        [Fact]
        public void PreviewShowsBothTeamsLeadersPerField()
        {
            var app = AppHarness.Start();
            // Date index 1 on the start page holds a scheduled match, so row 0 opens a preview
            // rather than a summary.
            app.Do("pick DatePicker 1");
            app.Do("tap matchesListView 0");
            var vm = app.TopModel<MatchPreviewViewModel>();
            Assert.Equal(new[] { "Points", "Rebounds", "Assists" }, vm.LeadersData.Select(b => b.Title));
            // Each of the three boards holds five leaders drawn from both teams combined.
            Assert.All(vm.LeadersData, b => Assert.Equal(5, b.Leaders.Count));
            Assert.All(vm.LeadersData.SelectMany(b => b.Leaders), l => Assert.Contains(l.teamName, new[] { "Northside Rockets", "Valley Vipers" }));
            Assert.Equal("Nico Nash", vm.LeadersData[0].Leaders[0].playerName);
        }

        [Fact]
        public void LivePageShowsClockScoresLeadersAndBars()
        {
            var app = AppHarness.Start();
            app.Do("tap matchesListView 0");
            var vm = app.TopModel<MatchLiveViewModel>();
            // The live model exposes the clock, period label and both scores as strings, and no
            // overtime flag is set at Q3.
            Assert.Equal(("04:12", "Q3", "48", "67"), (vm.Clock, vm.Period, vm.HomeScoreString, vm.AwayScoreString));
            Assert.False(vm.inOT);
            Assert.Equal(new[] { "Points", "Assists", "Rebounds", "Steals", "Blocks" }, vm.LeadersData.Select(b => b.Title));
            Assert.Equal("16", vm.LeadersData[0].Leaders[0].value);
            Assert.All(vm.LiveStats, s => Assert.True(s.IsLiveMatch));
            // Only the first three live stats are percentages, rendered with one decimal on each
            // side of the stat title.
            Assert.Equal(new[] { true, true, true, false, false }, vm.LiveStats.Select(s => s.IsPercent));
            Assert.Contains("45.0%  Field Goal %  62.2%", app.Render());
        }
    }
}
