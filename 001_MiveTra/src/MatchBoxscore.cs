using System.Collections.Generic;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace MiveTra
{
	public class MatchBoxscore
	{
		public List<string> fieldOrder { get; set; }
		public Match matchDetail { get; set; }
		public List<Boxscore> boxscore_hometeam { get; set; }
		public List<Boxscore> boxscore_awayteam { get; set; }
		public List<Boxscore> boxscoreteam_hometeam { get; set; }
		public List<Boxscore> boxscoreteam_awayteam { get; set; }
	}

	/// <summary>
	/// A player's or a team's line; each fieldOrder name the feed sends is a property here.
	/// </summary>
	public class Boxscore
	{
		public int index { get; set; }
		public int isStarter { get; set; }
		public string playingPosition { get; set; }
		public string shirtNumber { get; set; }
		public string playerName { get; set; }
		public string sMinutes { get; set; }
		public double sPoints { get; set; }
		public double sFieldGoalsMade { get; set; }
		public double sFieldGoalsAttempted { get; set; }
		public double sFieldGoalsPercentage { get; set; }
		public double sThreePointersMade { get; set; }
		public double sFreeThrowsMade { get; set; }
		public double sReboundsTotal { get; set; }
		public double sAssists { get; set; }
		public double sSteals { get; set; }
		public double sBlocks { get; set; }
		public double sTurnovers { get; set; }
		public double sFoulsPersonal { get; set; }

		/// <summary>
		/// Rows alternate by their 1-based index, so the table reads as stripes.
		/// </summary>
		[JsonIgnore]
		public Color RowColor
		{
			get { return index % 2 == 0 ? Color.FromHex("#F2F2F2") : Color.White; }
		}
	}
}
