/*
 * Styles the tab bar of an ExtendedTab page once, on the first change of the Renderer property. It
 * takes the view pager and tab layout as the first two children of the renderer's view group,
 * makes the tabs scrollable, and colors the indicator, background and text from four application
 * resources. After that the setup flag makes every later property change return at once.
 */
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.OS;
using Google.Android.Material.Tabs;
using AndroidX.ViewPager.Widget;
using AndroidX.Core.Widget;
using Java.Lang;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android.AppCompat;
using MiveTra.Droid;
using Color = Xamarin.Forms.Color;
using View = Android.Views.View;
using TabbedPageRenderer = Xamarin.Forms.Platform.Android.AppCompat.TabbedPageRenderer;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(MiveTra.ExtendedTab), typeof(MyTabsRenderer))]
namespace MiveTra.Droid
{
    public class MyTabsRenderer : TabbedPageRenderer
    {
        bool setup;
        private ViewPager pager;
        private TabLayout layout;

        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            if (setup)
                return;

            if (e.PropertyName == "Renderer")
            {
                // The casts rely on the pager being child 0 and the tab layout child 1; any other
                // order throws InvalidCastException.
                pager = (ViewPager)ViewGroup.GetChildAt(0);
                layout = (TabLayout)ViewGroup.GetChildAt(1);


                layout.TabMode = TabLayout.ModeScrollable;

                // The flag is set before the resource lookups, so if a key is missing and the
                // lookup throws, the styling is not tried again.
                setup = true;

                Color selectedTabBackground = (Color)Xamarin.Forms.Application.Current.Resources["AndroidTabSelectedBackground"];
                Color selectedTabText = (Color)Xamarin.Forms.Application.Current.Resources["AndroidTabSelectedText"];
                Color tabBackground = (Color)Xamarin.Forms.Application.Current.Resources["AndroidTabBackground"];
                Color tabText = (Color)Xamarin.Forms.Application.Current.Resources["AndroidTabText"];


                layout.SetSelectedTabIndicatorColor(selectedTabBackground.ToAndroid());
                layout.SetBackgroundColor(tabBackground.ToAndroid());

                layout.SetTabTextColors(tabText.ToAndroid(), selectedTabText.ToAndroid());

                // The indicator height is given in pixels, so 10 px looks thinner on denser
                // screens.
                layout.SetSelectedTabIndicatorHeight(10);
            }

        }


    }
}
