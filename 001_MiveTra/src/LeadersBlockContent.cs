using System.Collections.Generic;

namespace MiveTra
{
	/// <summary>
	/// A titled block of leader rows for one statistic.
	/// </summary>
	public class LeadersBlockContent
	{
		public string Title { get; set; }
		public List<LeaderDetails> Leaders { get; set; }
	}
}
