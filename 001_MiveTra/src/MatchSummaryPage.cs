using MiveTra.Core.Views;

namespace MiveTra
{
	/// <summary>
	/// A played match: summary, box score and plays, loaded in that order.
	/// </summary>
	public class MatchSummaryPage : BasePage
	{
		public MatchSummaryPage(Match match) : base(false)
		{
			var viewModel = new MatchCompleteViewModel(match);
			BindingContext = viewModel;
			viewModel.LoadMatchSummaryCommand.Execute(null);
		}
	}
}
