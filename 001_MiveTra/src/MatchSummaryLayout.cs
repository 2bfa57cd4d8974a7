/*
 * MatchSummaryLayout adds only an empty constructor to BaseStackLayout.
 */
using Xamarin.Forms;
using MiveTra.Core.Helpers;
using MiveTra.Core.Models;
using MiveTra.Core.Views;
using MiveTra.Core.Services;

namespace MiveTra
{
	public class MatchSummaryLayout : MiveTra.Core.Views.BaseStackLayout
	{
		public MatchSummaryLayout ()
		{
			
		}
	}
}
