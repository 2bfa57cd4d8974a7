/*
 * Holds the teams reply: a competition's teams, each with its code and logo block, plus the list
 * of competitions.
 */
using System.Collections.Generic;

namespace MiveTra
{
	public class Teams
	{
		public string competitionId { get; set; }
		public List<Team> teams { get; set; }
		public Core.FilterLists FilterLists { get; set; }
	}

	public class Team
	{
		public int index { get; set; }
		public int teamId { get; set; }
		public string teamName { get; set; }
		public string teamCode { get; set; }
		public Images images { get; set; }
	}
}
