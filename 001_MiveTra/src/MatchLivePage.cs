using System;
using System.Linq;
using MiveTra.Core.Views;
using Xamarin.Forms;

namespace MiveTra
{
	/// <summary>
	/// A match in progress; the live feed is read again every 45 seconds while the page is open.
	/// </summary>
	public class MatchLivePage : BasePage
	{
		public MatchLivePage(Match match) : base(false)
		{
			var viewModel = new MatchLiveViewModel(match);
			BindingContext = viewModel;
			viewModel.LoadLiveCommand.Execute(null);

			Device.StartTimer(TimeSpan.FromSeconds(45), () =>
			{
				if (!Navigation.ModalStack.Contains(this))
					return false;
				viewModel.LoadLiveCommand.Execute(null);
				return true;
			});
		}
	}
}
