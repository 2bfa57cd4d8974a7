namespace MiveTra
{
	/// <summary>
	/// One leader row: the player, the team and the value of the statistic.
	/// </summary>
	public class LeaderDetails
	{
		public string value { get; set; }
		public string playerName { get; set; }
		public string teamName { get; set; }
		public string photo { get; set; }
	}

	public class Common
	{
		public CompDetails CompDetails { get; set; }
	}

	public class CompDetails
	{
		public string competitionName { get; set; }
		public int numberOfPeriods { get; set; }
	}

	/// <summary>
	/// The feed's settings block sent with the leaders.
	/// </summary>
	public class Config
	{
		public string sport { get; set; }
	}
}
