/*
 * Holds one leaderboard per statistic, each a list of LeaderDetails, grouped under football and
 * basketball. LeadersViewModel never names these properties in code: it looks each one up by
 * reflection, using the field names the feed sends, so every property name must match a feed field
 * exactly, including the leading 's' and casing. The same name is spliced into the translation key
 * for the block title, and the word 'Percent' or 'Minute' inside it decides how values are
 * reformatted for display.
 */
using MiveTra.Core.Helpers;
using System.Collections.Generic;
using Xamarin.Forms;

namespace MiveTra
{
    //Leaders
    public class Leaders : ObservableObject
    {
        //Football
        public List<LeaderDetails> sAssists { get; set; }
        /// <summary>
        /// A feed field naming a property that is missing, or whose list is null, throws during the
        /// load loop, and the page then shows the error alert instead of any block.
        /// </summary>
        public List<LeaderDetails> sBallsRecovered { get; set; }
        public List<LeaderDetails> sBlocks { get; set; }
        public List<LeaderDetails> sChancesCreated { get; set; }
        public List<LeaderDetails> sClaimedCrosses { get; set; }
        public List<LeaderDetails> sClaimedSmother { get; set; }
        public List<LeaderDetails> sCleanSheets { get; set; }
        public List<LeaderDetails> sClearances { get; set; }
        public List<LeaderDetails> sClearancesHeader { get; set; }
        public List<LeaderDetails> sCorners { get; set; }
        public List<LeaderDetails> sCrosses { get; set; }
        public List<LeaderDetails> sCrossesCompleted { get; set; }
        /// <summary>
        /// Contains 'Percent', so each positive value is multiplied by 100, rounded to one decimal
        /// and given a '%' sign, e.g. 0.456 becomes "45.6%".
        /// </summary>
        public List<LeaderDetails> sCrossesPercentage { get; set; }

        public List<LeaderDetails> sDraws { get; set; }
        public List<LeaderDetails> sDuels { get; set; }
        public List<LeaderDetails> sDuelsLost { get; set; }
        /// <summary>
        /// Same percentage rule; the number before '%' is formatted with the device culture, so it
        /// may show a comma, e.g. "45,6%".
        /// </summary>
        public List<LeaderDetails> sDuelsPercentage { get; set; }
        public List<LeaderDetails> sDuelsWon { get; set; }
        public List<LeaderDetails> sEfficiency { get; set; }
        public List<LeaderDetails> sEfficiencyCustom { get; set; }
        public List<LeaderDetails> sFoulsCommitted { get; set; }
        public List<LeaderDetails> sFoulsWon { get; set; }
        public List<LeaderDetails> sFreeKicks { get; set; }
        /// <summary>
        /// Values here are shown as sent, apart from dropping entries whose text is exactly "0".
        /// </summary>
        public List<LeaderDetails> sGames { get; set; }
        public List<LeaderDetails> sGamesStarted { get; set; }
        public List<LeaderDetails> sGamesTeam { get; set; }
        /// <summary>
        /// Percentage rule applies: a value of exactly 1 becomes "100%", while "0.0" parses to
        /// zero, stays unchanged and, not being the exact text "0", is still listed.
        /// </summary>
        public List<LeaderDetails> sGamesTeamPercentage { get; set; }
        public List<LeaderDetails> sGoals { get; set; }
        public List<LeaderDetails> sGoalsFreeKick { get; set; }
        public List<LeaderDetails> sGoalsHeader { get; set; }
        public List<LeaderDetails> sGoalsLeftFoot { get; set; }
        public List<LeaderDetails> sGoalsPenaltyKick { get; set; }
        /// <summary>
        /// Percentage rule; rounding is to one decimal, e.g. 0.33333 becomes "33.3%".
        /// </summary>
        public List<LeaderDetails> sGoalsPercentage { get; set; }
        public List<LeaderDetails> sGoalsRightFoot { get; set; }
        public List<LeaderDetails> sInterceptions { get; set; }
        public List<LeaderDetails> sLosses { get; set; }
        /// <summary>
        /// Contains 'Minute', so each positive value has its '.' replaced by ':', e.g. "12.30"
        /// becomes "12:30"; a whole number like "90" has no dot and stays as it is.
        /// </summary>
        public List<LeaderDetails> sMinutes { get; set; }
        public List<LeaderDetails> sMVPVotes { get; set; }
        public List<LeaderDetails> sOffsides { get; set; }
        public List<LeaderDetails> sOwnGoalsAgainst { get; set; }
        public List<LeaderDetails> sPasses { get; set; }
        public List<LeaderDetails> sPassesCompleted { get; set; }
        public List<LeaderDetails> sPassesKey { get; set; }
        public List<LeaderDetails> sPassingDistanceCovered { get; set; }
        /// <summary>
        /// The percentage rule applies here and to every later name containing 'Percentage'.
        /// </summary>
        public List<LeaderDetails> sPassingPercentage { get; set; }
        public List<LeaderDetails> sPenaltyShootOutAttempted { get; set; }
        public List<LeaderDetails> sPenaltyShootOutMade { get; set; }
        /// <summary>
        /// Percentage rule; a negative value is not above zero, so it is left in its raw form.
        /// </summary>
        public List<LeaderDetails> sPenaltyShootOutPercentage { get; set; }
        public List<LeaderDetails> sPenaltyShotsAttempted { get; set; }
        public List<LeaderDetails> sPenaltyShotsMade { get; set; }
        /// <summary>
        /// Percentage rule; a value of "0" is left as "0" by the rewrite and then dropped.
        /// </summary>
        public List<LeaderDetails> sPenaltyShotsPercentage { get; set; }
        public List<LeaderDetails> sRedCards { get; set; }
        public List<LeaderDetails> sResults { get; set; }
        public List<LeaderDetails> sShots { get; set; }
        public List<LeaderDetails> sShotsBlocked { get; set; }
        public List<LeaderDetails> sShotsInsideBox { get; set; }
        public List<LeaderDetails> sShotsOffTarget { get; set; }
        public List<LeaderDetails> sShotsOnTarget { get; set; }
        /// <summary>
        /// Percentage rule; only the first ten entries left after zero removal reach the page, in
        /// the order the list holds them.
        /// </summary>
        public List<LeaderDetails> sShotsOnTargetPercentage { get; set; }
        public List<LeaderDetails> sShotsOnWoodwork { get; set; }
        public List<LeaderDetails> sShotsOutsideBox { get; set; }
        public List<LeaderDetails> sShotsSaved { get; set; }
        public List<LeaderDetails> sTackles { get; set; }
        public List<LeaderDetails> sTacklesLost { get; set; }
        public List<LeaderDetails> sTacklesPercentage { get; set; }
        public List<LeaderDetails> sTacklesWon { get; set; }
        /// <summary>
        /// Only 'Percent' and 'Minute' trigger rewrites, so counts such as wins keep the feed's
        /// text, e.g. "3.0" stays "3.0".
        /// </summary>
        public List<LeaderDetails> sWins { get; set; }
        public List<LeaderDetails> sWinsByPenalty { get; set; }
        public List<LeaderDetails> sYellowCards { get; set; }

        //Basketball
        public List<LeaderDetails> sAssistsAverage { get; set; }
        /// <summary>
        /// Basketball lists follow the same rules; the title key is built from the configured
        /// sport, so a key like STAT_PERSONCOMP_&lt;sport&gt;_sAssistsDefensive_NAME is looked up
        /// for this list.
        /// </summary>
        public List<LeaderDetails> sAssistsDefensive { get; set; }
        public List<LeaderDetails> sAssistsDefensiveAverage { get; set; }
        public List<LeaderDetails> sAssistsPercentage { get; set; }
        /// <summary>
        /// No 'Percent' in the name, so a ratio here is shown as sent rather than as a percentage.
        /// </summary>
        public List<LeaderDetails> sAssistsTurnoverRatio { get; set; }
        public List<LeaderDetails> sBlocksAverage { get; set; }
        public List<LeaderDetails> sBlocksPercentage { get; set; }
        public List<LeaderDetails> sBlocksReceived { get; set; }
        public List<LeaderDetails> sBlocksReceivedAverage { get; set; }
        public List<LeaderDetails> sDefensiveRating { get; set; }
        public List<LeaderDetails> sEfficiencyGameScore { get; set; }
        public List<LeaderDetails> sFieldGoalsAttempted { get; set; }
        public List<LeaderDetails> sFieldGoalsAttemptedAverage { get; set; }
        /// <summary>
        /// 'Percent' sits in the middle of a longer name, which IndexOf still finds, so the
        /// percentage rule applies.
        /// </summary>
        public List<LeaderDetails> sFieldGoalsEffectivePercentage { get; set; }
        public List<LeaderDetails> sFieldGoalsMade { get; set; }
        public List<LeaderDetails> sFieldGoalsMadeAverage { get; set; }
        public List<LeaderDetails> sFieldGoalsPercentage { get; set; }
        public List<LeaderDetails> sForfeitsAgainst { get; set; }
        public List<LeaderDetails> sForfeitsFor { get; set; }
        public List<LeaderDetails> sFoulsCoachDisqualifying { get; set; }
        public List<LeaderDetails> sFoulsCoachDisqualifyingAverage { get; set; }
        public List<LeaderDetails> sFoulsCoachTechnical { get; set; }
        public List<LeaderDetails> sFoulsCoachTechnicalAverage { get; set; }
        public List<LeaderDetails> sFoulsDisqualifying { get; set; }
        public List<LeaderDetails> sFoulsDisqualifyingAverage { get; set; }
        public List<LeaderDetails> sFoulsOffensive { get; set; }
        public List<LeaderDetails> sFoulsOffensiveAverage { get; set; }
        public List<LeaderDetails> sFoulsOn { get; set; }
        public List<LeaderDetails> sFoulsOnAverage { get; set; }
        public List<LeaderDetails> sFoulsPersonal { get; set; }
        public List<LeaderDetails> sFoulsPersonalAverage { get; set; }
        public List<LeaderDetails> sFoulsTechnical { get; set; }
        public List<LeaderDetails> sFoulsTechnicalAverage { get; set; }
        public List<LeaderDetails> sFoulsTotal { get; set; }
        public List<LeaderDetails> sFoulsTotalAverage { get; set; }
        public List<LeaderDetails> sFoulsUnsportsmanlike { get; set; }
        public List<LeaderDetails> sFoulsUnsportsmanlikeAverage { get; set; }
        public List<LeaderDetails> sFreeThrowsAttempted { get; set; }
        public List<LeaderDetails> sFreeThrowsAttemptedAverage { get; set; }
        public List<LeaderDetails> sFreeThrowsMade { get; set; }
        public List<LeaderDetails> sFreeThrowsMadeAverage { get; set; }
        public List<LeaderDetails> sFreeThrowsPercentage { get; set; }
        public List<LeaderDetails> sLossesAverage { get; set; }
        public List<LeaderDetails> sMVPVotesAverage { get; set; }
        /// <summary>
        /// 'Minus' is not 'Minute', so neither this list nor the plus-minus lists get the ':'
        /// rewrite.
        /// </summary>
        public List<LeaderDetails> sMinus { get; set; }
        public List<LeaderDetails> sMinusAverage { get; set; }
        /// <summary>
        /// Contains 'Minute', so positive averages get ':' in place of '.', e.g. "31.5" becomes
        /// "31:5".
        /// </summary>
        public List<LeaderDetails> sMinutesAverage { get; set; }
        public List<LeaderDetails> sOffensivePointsPerPossession { get; set; }
        public List<LeaderDetails> sOffensivePointsPerPossessionAverage { get; set; }
        public List<LeaderDetails> sOffensiveRating { get; set; }
        public List<LeaderDetails> sPER { get; set; }
        public List<LeaderDetails> sPlus { get; set; }
        public List<LeaderDetails> sPlusAverage { get; set; }
        public List<LeaderDetails> sPlusMinusPoints { get; set; }
        public List<LeaderDetails> sPlusMinusPointsAverage { get; set; }
        public List<LeaderDetails> sPlusMinusPointsAdjusted { get; set; }
        public List<LeaderDetails> sPlusMinusPointsAdjustedAverage { get; set; }
        /// <summary>
        /// Renaming this or any property changes both the reflection lookup and the translation
        /// key, so the feed fields and the translations must change with it.
        /// </summary>
        public List<LeaderDetails> sPoints { get; set; }
        public List<LeaderDetails> sPointsAverage { get; set; }
        public List<LeaderDetails> sPointsSecondChance { get; set; }
        public List<LeaderDetails> sPointsSecondChanceAverage { get; set; }
        public List<LeaderDetails> sPossessions { get; set; }
        public List<LeaderDetails> sPossessionsAverage { get; set; }
        public List<LeaderDetails> sReboundsDefensive { get; set; }
        public List<LeaderDetails> sReboundsDefensiveAverage { get; set; }
        public List<LeaderDetails> sReboundsDefensivePercentage { get; set; }
        public List<LeaderDetails> sReboundsOffensive { get; set; }
        public List<LeaderDetails> sReboundsOffensiveAverage { get; set; }
        public List<LeaderDetails> sReboundsOffensivePercentage { get; set; }
        /// <summary>
        /// The percentage rule applies to this and each rebound percentage list.
        /// </summary>
        public List<LeaderDetails> sReboundsPercentage { get; set; }
        public List<LeaderDetails> sReboundsTotal { get; set; }
        public List<LeaderDetails> sReboundsTotalAverage { get; set; }
        public List<LeaderDetails> sSteals { get; set; }
        public List<LeaderDetails> sStealsAverage { get; set; }
        public List<LeaderDetails> sStealsPercentage { get; set; }
        public List<LeaderDetails> sThreePointersAttempted { get; set; }
        public List<LeaderDetails> sThreePointersAttemptedAverage { get; set; }
        public List<LeaderDetails> sThreePointersMade { get; set; }
        public List<LeaderDetails> sThreePointersMadeAverage { get; set; }
        public List<LeaderDetails> sThreePointersPercentage { get; set; }
        public List<LeaderDetails> sTrueShootingAttempts { get; set; }
        public List<LeaderDetails> sTrueShootingAttemptsAverage { get; set; }
        /// <summary>
        /// Percentage rule; a list that ends up empty after zero removal produces no block at all.
        /// </summary>
        public List<LeaderDetails> sTrueShootingPercentage { get; set; }
        public List<LeaderDetails> sTurnovers { get; set; }
        public List<LeaderDetails> sTurnoversAverage { get; set; }
        public List<LeaderDetails> sTurnoversPercentage { get; set; }
        public List<LeaderDetails> sTwoPointersAttempted { get; set; }
        public List<LeaderDetails> sTwoPointersAttemptedAverage { get; set; }
        public List<LeaderDetails> sTwoPointersMade { get; set; }
        public List<LeaderDetails> sTwoPointersMadeAverage { get; set; }
        public List<LeaderDetails> sTwoPointersPercentage { get; set; }
        /// <summary>
        /// A property the feed never names in its fields list is never read, whatever it holds.
        /// </summary>
        public List<LeaderDetails> sWinsAverage { get; set; }

    }
}
