using System;
using MiveTra.Core.Views;
using Xamarin.Forms;

namespace MiveTra
{
	/// <summary>
	/// The players of a team, loaded from the feed when the page opens; the roster becomes the
	/// binding context.
	/// </summary>
	public class TeamRosterPage : BasePage
	{
		public TeamRosterPage(Team team) : base(false)
		{
			LoadRoster(team);
		}

		async void LoadRoster(Team team)
		{
			try
			{
				BindingContext = await new HostedDataService().GetRoster(team.teamId.ToString(), true);
			}
			catch (Exception)
			{
				MessagingCenter.Send(new MessagingCenterAlert
				{
					Title = "Error",
					Message = "Unable to load items.",
					Cancel = "OK"
				}, "message");
			}
		}

		async void ClosePage(object sender, EventArgs args)
		{
			await Navigation.PopModalAsync();
		}
	}
}
