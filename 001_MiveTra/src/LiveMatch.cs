using System.Collections.Generic;

namespace MiveTra
{
	/// <summary>
	/// The live state of a match after GetLiveMatch's renames: the per-team objects sent under
	/// "1" and "2" land in a1 and b2, the per-team player arrays in team1 and team2.
	/// </summary>
	public class LiveMatch
	{
		public string clock { get; set; }
		public int period { get; set; }
		public string periodType { get; set; }
		public LiveTeams tm { get; set; }
		public LivePlayers pl { get; set; }
	}

	public class LiveTeams
	{
		public LiveTeam a1 { get; set; }
		public LiveTeam b2 { get; set; }
	}

	public class LivePlayers
	{
		public List<LivePlayer> team1 { get; set; }
		public List<LivePlayer> team2 { get; set; }
	}

	/// <summary>
	/// A team's score and the statistics GlobalVariables.LiveStatisticsBasketballFields names.
	/// </summary>
	public class LiveTeam
	{
		public string name { get; set; }
		public int score { get; set; }
		public double sFieldGoalsPercentage { get; set; }
		public double sTwoPointersPercentage { get; set; }
		public double sThreePointersPercentage { get; set; }
		public double sPointsFromTurnovers { get; set; }
		public double sPointsInThePaint { get; set; }
	}

	/// <summary>
	/// A player's line with the statistics GlobalVariables.LiveLeaderBasketballFields names.
	/// </summary>
	public class LivePlayer
	{
		public string name { get; set; }
		public int shirtNumber { get; set; }
		public double sPoints { get; set; }
		public double sAssists { get; set; }
		public double sReboundsTotal { get; set; }
		public double sSteals { get; set; }
		public double sBlocks { get; set; }
	}
}
