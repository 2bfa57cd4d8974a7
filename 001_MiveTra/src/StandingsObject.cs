/*
 * Holds the standings reply: the table rows, the column order as fieldOrder, and the same filter
 * options and current values that the schedule reply carries, without rounds or dates.
 */
using System.Collections.Generic;

namespace MiveTra
{
	public class StandingsObject
	{
		public string competitionId { get; set; }
		public string current_phaseName { get; set; }
		public string current_matchType { get; set; }
		public string current_poolNumber { get; set; }
		public List<Standing> standings { get; set; }
		public List<string> fieldOrder { get; set; }
		public List<PoolDetail> poolDetails { get; set; }
		public List<PhaseDetail> phases { get; set; }
		public List<MatchType> matchTypes { get; set; }
		public Core.FilterLists FilterLists { get; set; }
	}

	/// <summary>
	/// One table row; each fieldOrder name the feed sends is a property here, as the row binds it.
	/// </summary>
	public class Standing
	{
		public int index { get; set; }
		public int teamId { get; set; }
		public string teamNameInternational { get; set; }
		public Images images { get; set; }
		public int matchesPlayed { get; set; }
		public int matchesWon { get; set; }
		public int matchesLost { get; set; }
		public int pointsFor { get; set; }
		public int pointsAgainst { get; set; }
		public int points { get; set; }
		/// <summary>
		/// last5 is a single string of results, not a list.
		/// </summary>
		public string last5 { get; set; }
	}
}
