/*
 * Builds a setup page in code where the base URL for locally served files is entered. Tapping the
 * button stores that URL and adds the color, font and style resource dictionaries to the
 * application. It then sends ResourceDictsAddedMessage and replaces the main page with StartPage.
 */
using MiveTra.Core.Helpers;
using MiveTra.Core.Messages;
using MiveTra.ResourceDictionaries;
using Xamarin.Forms;

namespace MiveTra.Core.Views
{
	public class DebuggingLoaderPage : ContentPage
	{
		readonly IStorageService _storageService;

		public DebuggingLoaderPage()
		{
			_storageService = DependencyService.Get<IStorageService>();

			Title = "Digital Integrations";
			NavigationPage.SetHasNavigationBar(this, true);

			var lblEnterUrl = new Label
			{
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Center,
				TextColor = Color.Black,
				Text = "1. Enter URL for local files:"
			};

			// The entry is filled in with the URL currently held in storage.
			var entryUrl = new Entry
			{
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				VerticalOptions = LayoutOptions.Center,
				HeightRequest = 44,
				WidthRequest = 300,
				Keyboard = Keyboard.Url,
				Text = _storageService.StorageUrl,
			};

			var lblServeFiles = new Label
			{
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Center,
				TextColor = Color.Black,
				Text = "2. Start the web server inside the customer folder.\n3. Tap the button:"
			};

			var buttonProceed = new Button
			{
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				VerticalOptions = LayoutOptions.Center,
				HeightRequest = 44,
				WidthRequest = 200,
				Text = "Save and proceed"
			};
			// The URL is stored first, so any lookup through DebuggingConfigProvider made after
			// this point uses the new value. Subscribers are told the dictionaries are in place
			// before StartPage becomes the main page.
			buttonProceed.Clicked += (s, e) => {
				
				// Save configured URL to the StorageService
				_storageService.StorageUrl = entryUrl.Text;
				// Add dynamic resources
				Xamarin.Forms.Application.Current.Resources.Add(new ColorsDict());
				Xamarin.Forms.Application.Current.Resources.Add(new FontsDict());
				Xamarin.Forms.Application.Current.Resources.Add(new StylesDict());
				// Let other pages know resources are loaded
				MessagingCenter.Send(new ResourceDictsAddedMessage(), nameof(ResourceDictsAddedMessage));
				// Navigate to StartPage
				Xamarin.Forms.Application.Current.MainPage = new StartPage();
			};

			// Children are added top to bottom in instruction order: the URL label, the entry, the
			// serve-files label, then the button.
			StackLayout stack = new StackLayout
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				Spacing = 20,
				Padding = 40,
			};
			stack.Children.Add(lblEnterUrl);
			stack.Children.Add(entryUrl);
			stack.Children.Add(lblServeFiles);
			stack.Children.Add(buttonProceed);

			Content = stack;
		}
	}
}
