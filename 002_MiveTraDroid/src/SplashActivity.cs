/*
 * The launcher activity, shown with the splash theme, waits half a second on the UI thread and
 * then starts MainActivity. NoHistory keeps it off the back stack, so Back from MainActivity does
 * not return to it.
 */
using System.Threading;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Xamarin.Forms.Platform.Android;
using Forms = Xamarin.Forms.Forms;

namespace MiveTra.Droid
{
    [Activity(Theme = "@style/Theme.Splash", MainLauncher = true, NoHistory = true, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation, ScreenOrientation = ScreenOrientation.Portrait)]
    public class SplashActivity : Activity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            Thread.Sleep(500); // Simulate a long loading process on app startup.
            StartActivity(typeof(MainActivity));
        }

    }
}
