/*
 * Holds the deserialized schedule reply. The current_ values and dateFilter name the selection in
 * force, while roundDetails, poolDetails, phases, matchTypes and dates list the options it can
 * move to.
 */
using System.Collections.Generic;

namespace MiveTra
{
	/// <summary>
	/// The schedule reply: the current filters, their options and the matches of the selection.
	/// </summary>
	public class Matches
	{
		public string competitionId { get; set; }
		/// <summary>
		/// These ids are strings, competitionId included, unlike Match.matchId, which is an int.
		/// </summary>
		public string current_roundNumber { get; set; }
		public string current_phaseName { get; set; }
		public string current_matchType { get; set; }
		public string current_poolNumber { get; set; }
		public List<RoundDetail> roundDetails { get; set; }
		public List<PoolDetail> poolDetails { get; set; }
		public List<PhaseDetail> phases { get; set; }
		public List<MatchType> matchTypes { get; set; }
		public List<string> dates { get; set; }
		public string dateFilter { get; set; }
		public List<Match> matches { get; set; }
		public Core.FilterLists FilterLists { get; set; }
	}

	public class RoundDetail
	{
		public string number { get; set; }
		public string name { get; set; }
	}

	public class PoolDetail
	{
		public string poolId { get; set; }
		public string name { get; set; }
	}

	public class PhaseDetail
	{
		public string name { get; set; }
	}

	public class MatchType
	{
		public string matchType { get; set; }
		public string name { get; set; }
	}
}
