/*
 * Code-behind for the teams page. It hands the page's Navigation to a new TeamsViewModel, which
 * becomes the binding context and does all loading.
 */
using Xamarin.Forms;
using Newtonsoft.Json;
using Xamarin.Forms.Xaml;
using Plugin.Connectivity;
using MiveTra.Core.Views;

namespace MiveTra
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public class TeamsPage : BasePage
    {
        TeamsViewModel viewModel;
        public TeamsPage() : base(true)
        {
            BindingContext = viewModel = new TeamsViewModel(Navigation);
        }

    }
}
