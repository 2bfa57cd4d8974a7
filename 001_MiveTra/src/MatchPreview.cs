using System.Collections.Generic;

namespace MiveTra
{
	/// <summary>
	/// A scheduled match with both teams' season leaders, one list per leadersFieldOrder entry.
	/// </summary>
	public class MatchPreview
	{
		public Match matchDetail { get; set; }
		public List<string> leadersFieldOrder { get; set; }
		public List<List<LeaderDetails>> leaderData { get; set; }
	}
}
