namespace MiveTra
{
	/// <summary>
	/// One statistic compared between the home (team1) and away (team2) teams.
	/// </summary>
	public class StatBar
	{
		public string title { get; set; }
		public bool IsLiveMatch { get; set; }
		public bool IsPercent { get; set; }
		public double team1 { get; set; }
		public double team2 { get; set; }

		public string team1Text { get { return Format(team1); } }
		public string team2Text { get { return Format(team2); } }

		string Format(double value)
		{
			return IsPercent ? value.ToString("P1") : value.ToString();
		}
	}
}
