namespace MiveTra
{
	/// <summary>
	/// One match of the live feed's competition list: its status and current scores.
	/// </summary>
	public class OtherMatches
	{
		public int matchId { get; set; }
		public string matchStatus { get; set; }
		public int homescore { get; set; }
		public int awayscore { get; set; }
	}
}
