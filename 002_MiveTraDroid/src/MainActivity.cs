/*
 * Hosts the Xamarin.Forms app. OnCreate stores itself in the static Instance used by the services,
 * sets the tab and toolbar layouts, and initializes Forms with its image and carousel plugins. It
 * then subscribes to alert and file-error messages, loads App, and colors the status bar from the
 * app's resources.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using MiveTra.Core.Messages;
using MiveTra.Droid.Core.Droid.Helpers;

namespace MiveTra.Droid
{
    [Activity(Label = "MiveTra.Droid", Icon = "@drawable/icon", Theme = "@style/MyTheme", MainLauncher = false, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation, ScreenOrientation = ScreenOrientation.Portrait)]
    public class MainActivity : FormsAppCompatActivity
    {
        public static MainActivity Instance { get; private set; }

        protected override void OnCreate(Bundle bundle)
        {
            // Instance is assigned before anything else, so code run during startup that reaches
            // MainActivity.Instance finds it.
            MainActivity.Instance = this;
            TabLayoutResource = Resource.Layout.Tabx;
            ToolbarResource = Resource.Layout.Toolbarx;
            base.OnCreate(bundle);

            Forms.Init(this, bundle);
            FFImageLoading.Forms.Platform.CachedImageRenderer.Init(true);
            CarouselView.FormsPlugin.Android.CarouselViewRenderer.Init();

            // The alerts the app sends are shown as dialogs with their one button.
            MessagingCenter.Subscribe<MessagingCenterAlert>(this, "message", alert =>
                Device.BeginInvokeOnMainThread(() => AlertHelper.ShowDialogAsync(this, alert.Title, alert.Message, false, alert.Cancel)));
            // A load error shows its exception message under an "Error" title with only an OK
            // button, and the returned task is not awaited.
            MessagingCenter.Subscribe<FileLoadErrorMessage>(this, nameof(FileLoadErrorMessage), message =>
                Device.BeginInvokeOnMainThread(() => AlertHelper.ShowDialogAsync(this, "Error", message.Error.Message, false)));

            LoadApplication(new App());
            // Application.Current exists only once LoadApplication has created App, and the cast
            // needs AndroidStatusBarColor defined there as a Color.
            Color statusBarColor = (Color)Xamarin.Forms.Application.Current.Resources["AndroidStatusBarColor"];
            Window.SetStatusBarColor(statusBarColor.ToAndroid());
            Window.AddFlags(Android.Views.WindowManagerFlags.DrawsSystemBarBackgrounds);
        }
    }
}
