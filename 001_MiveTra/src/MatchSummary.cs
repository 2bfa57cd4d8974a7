using System.Collections.Generic;

namespace MiveTra
{
	public class MatchSummary
	{
		public PeriodByPeriod periodbyperiod { get; set; }
		public Common common { get; set; }
		public List<string> leadersFieldOrder { get; set; }
		public List<List<LeaderDetails>> leaderData { get; set; }
		public List<string> compareFieldOrder { get; set; }
		public List<TeamMatchStats> comparisonStats { get; set; }
	}

	/// <summary>
	/// Each list holds the periods played and then the total.
	/// </summary>
	public class PeriodByPeriod
	{
		public List<PeriodScore> homeperiods { get; set; }
		public List<PeriodScore> awayperiods { get; set; }
	}

	public class PeriodScore
	{
		public string periodName { get; set; }
		public int score { get; set; }
	}

	/// <summary>
	/// A team's totals for the match; compareFieldOrder names these properties.
	/// </summary>
	public class TeamMatchStats
	{
		public double sPoints { get; set; }
		public double sFieldGoalsPercentage { get; set; }
		public double sThreePointersPercentage { get; set; }
		public double sFreeThrowsPercentage { get; set; }
		public double sReboundsTotal { get; set; }
		public double sAssists { get; set; }
		public double sSteals { get; set; }
		public double sBlocks { get; set; }
		public double sTurnovers { get; set; }
	}
}
