using MiveTra.Core.Views;

namespace MiveTra
{
	/// <summary>
	/// A match not yet played: both teams' season leaders from the preview.
	/// </summary>
	public class MatchScheduledPage : BasePage
	{
		public MatchScheduledPage(Match match) : base(false)
		{
			var viewModel = new MatchPreviewViewModel(match);
			BindingContext = viewModel;
			viewModel.LoadPreviewCommand.Execute(null);
		}
	}
}
