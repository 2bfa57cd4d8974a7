using System.Collections.Generic;

namespace MiveTra
{
	/// <summary>
	/// A period of the play-by-play with its plays; shown only when it has plays.
	/// </summary>
	public class PeriodButton
	{
		public string title { get; set; }
		public bool IsVisible { get; set; }
		public bool current { get; set; }
		public List<Playbyplaydata> periodData { get; set; }
	}
}
