/*
 * Carries the list of competitions that the schedule, standings and teams replies each send as
 * FilterLists.
 */
using System.Collections.Generic;

namespace MiveTra.Core
{
	public class FilterLists
	{
		public List<MiveTra.Competition> competitions { get; set; }
	}
}

namespace MiveTra
{
	public class Competition
	{
		public int competitionId { get; set; }
		public string name { get; set; }
	}
}
