using MiveTra.Core.Services;
using MiveTra.Core.Views;
using MiveTra.ResourceDictionaries;
using Xamarin.Forms;

namespace MiveTra
{
	/// <summary>
	/// The application. The customer app reads its layouts, styles and translations from the
	/// customer folder and opens on the StartPage; developer mode fetches them over HTTP from the
	/// address entered on the DebuggingLoaderPage. The platform registers IFileSystemService,
	/// IStorageService and ILocalize before it creates the App.
	/// </summary>
	public class App : Application
	{
		public static Match currentMatch { get; set; }
		public static string[] boxscoreFieldsOrder;

		public App(bool developerMode = false)
		{
			DependencyService.Register<IAppConfigService, AppConfigService>();

			if (developerMode)
			{
				DependencyService.Register<IDebuggingConfigProvider, DebuggingConfigProvider>();
				var loader = new DebuggingLoaderService();
				DependencyService.RegisterSingleton<IXamlCacheService>(loader);
				DependencyService.RegisterSingleton<ICSSCacheService>(loader);
				DependencyService.RegisterSingleton<ITranslationService>(loader);
				MainPage = new NavigationPage(new DebuggingLoaderPage());
				return;
			}

			DependencyService.Register<IXamlCacheService, XamlCacheService>();
			DependencyService.Register<ICSSCacheService, CSSCacheService>();
			DependencyService.Register<ITranslationService, TranslationService>();

			Resources.Add(new ColorsDict());
			Resources.Add(new FontsDict());
			Resources.Add(new StylesDict());

			MainPage = new StartPage();
		}
	}
}
