/*
 * Loads a match preview once and turns each leadersFieldOrder entry into a titled block of at most
 * five leaders. The loop pairs leadersFieldOrder with leaderData by index, so leaderData needs at
 * least as many lists; if it has fewer, the indexing throws and the error alert is posted instead.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using MiveTra.Core.Helpers;
using MiveTra.Core.Services;

namespace MiveTra
{
	/// <summary>
	/// A scheduled match: one block of both teams' season leaders per leadersFieldOrder entry.
	/// </summary>
	public class MatchPreviewViewModel : BaseViewModel
	{
		readonly IAppConfigService AppConfigService;

		public Match _matchDetails { get; set; }
		public ObservableRangeCollection<LeadersBlockContent> LeadersData { get; set; }
		public Command LoadPreviewCommand { get; set; }

		public MatchPreviewViewModel(Match matchDetails)
		{
			AppConfigService = DependencyService.Get<IAppConfigService>();
			_matchDetails = matchDetails;
			LeadersData = new ObservableRangeCollection<LeadersBlockContent>();
			LoadPreviewCommand = new Command(async () => await ExecuteLoadPreviewCommand());
		}

		async Task ExecuteLoadPreviewCommand()
		{
			if (IsBusy)
				return;

			IsBusy = true;
			IsNotBusy = false;

			try
			{
				var preview = await new HostedDataService().GetMatchPreview(_matchDetails.matchId.ToString(), true);

				// The list is cleared before the loop, so a failure partway through leaves only
				// the blocks added up to that point.
				LeadersData.Clear();
				for (int i = 0; i < preview.leadersFieldOrder.Count; i++)
				{
					var lead = new LeadersBlockContent();
					lead.Title = ("STAT_PERSONCOMP_" + AppConfigService.Config.DataFeedSettings.Sport + "_" + preview.leadersFieldOrder[i] + "_NAME").Translate();
					lead.Leaders = preview.leaderData[i].Take(5).ToList();
					// A statistic that has no leaders produces no block at all.
					if (lead.Leaders.Count > 0)
						LeadersData.Add(lead);
				}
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
			finally
			{
				IsBusy = false;
				IsNotBusy = true;
			}
		}
	}
}
