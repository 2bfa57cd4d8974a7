using System.Collections.Generic;

namespace MiveTra
{
	/// <summary>
	/// A team and its players, for the roster page.
	/// </summary>
	public class Roster
	{
		public Team team { get; set; }
		public List<Player> players { get; set; }
	}

	public class Player
	{
		public int personId { get; set; }
		public string playerName { get; set; }
		public string shirtNumber { get; set; }
		public string playingPosition { get; set; }
	}
}
