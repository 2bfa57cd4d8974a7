/*
 * The page's content and styles come from MatchShotChartPage.xaml and MatchShotChartPage.css when
 * it is constructed.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MiveTra.Core.Views.Match.Completed
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public class MatchShotChartPage : BasePage
	{
		public MatchShotChartPage() 
			: base()
		{

		}
	}
}
