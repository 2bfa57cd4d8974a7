/*
 * Leaders screen: passes true to the BasePage constructor and uses a new LeadersViewModel as its
 * binding context, keeping a reference in a field.
 */
using MiveTra.Core.Views;
using Xamarin.Forms.Xaml;
using Xamarin.Forms;
using MiveTra.Core.Services;
using MiveTra.Core.Helpers;
using CarouselView.FormsPlugin.Abstractions;

namespace MiveTra
{
    //LeadersPage
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public class LeadersPage : BasePage
    {
        //Leaders ViewModel
        LeadersViewModel viewModel;

        //LeadersPage
        public LeadersPage()
               : base(true)
        {
            BindingContext = viewModel = new LeadersViewModel();
        }

    }
}
