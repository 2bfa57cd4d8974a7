/*
 * Describes a match as the feed lists it, with its competitors, their scores as text and the
 * nested image block that leads to each team's logo address.
 */
using System.Collections.Generic;

namespace MiveTra
{
	public class Match
	{
		public int matchId { get; set; }
		public string matchStatus { get; set; }
		public string matchTime { get; set; }
		public string venueName { get; set; }
		public List<Competitor> competitors { get; set; }
		public bool IsPostponed { get; set; }
		public bool IsLive { get; set; }
		public string postponedStatus { get; set; }
	}

	public class Competitor
	{
		public int teamId { get; set; }
		public int clubId { get; set; }
		public string teamName { get; set; }
		public string clubName { get; set; }
		public string teamCode { get; set; }
		public int isHomeCompetitor { get; set; }
		public string scoreString { get; set; }
		public bool current { get; set; }
		/// <summary>
		/// Stays null unless the reply carries an image block, so a reader has to check images,
		/// logo and T1 in turn before using url.
		/// </summary>
		public Images images { get; set; }
	}

	/// <summary>
	/// The feed's image block, read as images.logo.T1.url.
	/// </summary>
	public class Images
	{
		public Logo logo { get; set; }
	}

	public class Logo
	{
		public ImageLink T1 { get; set; }
	}

	public class ImageLink
	{
		public string url { get; set; }
	}
}
