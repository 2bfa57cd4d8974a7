/*
 * Holds the play-by-play reply as one flat list of actions, each tagged with its period, clock,
 * running score and the team that made it.
 */
using System.Collections.Generic;

namespace MiveTra
{
	public class PlayByPlay
	{
		public List<Playbyplaydata> playbyplaydata { get; set; }
	}

	public class Playbyplaydata
	{
		public int actionNumber { get; set; }
		public string actionType { get; set; }
		public int teamId { get; set; }
		public int period { get; set; }
		public string periodType { get; set; }
		public string clock { get; set; }
		public string description { get; set; }
		public string score { get; set; }
		/// <summary>
		/// isHome and isAway are separate flags, so an action can have neither of them set.
		/// </summary>
		public bool isHome { get; set; }
		public bool isAway { get; set; }
		public string teamCode { get; set; }
		public string teamLogo { get; set; }
	}
}
