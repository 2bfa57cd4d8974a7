/*
 * Serves XAML, CSS and translations over HTTP from a stored base URL, in place of the local-file
 * services. Each fetch blocks on an async GET with a 10-second timeout. A failed fetch is reported
 * as a FileLoadErrorMessage through MessagingCenter and yields an empty string. Translations for
 * the current language are downloaded on first use and then looked up in memory.
 */
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using MiveTra.Core.Messages;
using MiveTra.Core.Models;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace MiveTra.Core.Services
{
	public class DebuggingLoaderService : IXamlCacheService, ICSSCacheService, ITranslationService
	{
		readonly IDebuggingConfigProvider _configProvider;
		readonly HttpClient httpClient;
		readonly ILocalize _localize;

		ConcurrentDictionary<string, TranslationItem> translations;

		public CultureInfo Locale => _localize.GetCurrentCultureInfo();

		public DebuggingLoaderService()
		{
			_configProvider = DependencyService.Get<IDebuggingConfigProvider>();
			httpClient = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
			_localize = DependencyService.Get<ILocalize>();

			translations = new ConcurrentDictionary<string, TranslationItem>();
		}

		public string GetCSSStr(Type type, string folder = "")
		{
			// The URL is the base URL, then "/", then the folder and type name with ".css"; for
			// StartPage in "CSS/Pages/" the URL ends in "/CSS/Pages/StartPage.css".
			string file = _configProvider.ProvideBaseURL() + "/" + folder + type.Name + ".css";

			try
			{
				// Blocks until the download ends. ConfigureAwait(false) in GetString keeps the
				// continuation off the captured context, so the wait does not deadlock a UI
				// thread.
				return GetString(file).GetAwaiter().GetResult();
			}
			catch (Exception ex)
			{
				MessagingCenter.Send<FileLoadErrorMessage>(new FileLoadErrorMessage
				{
					Error = new Exception("Could not load CSS file " + file, ex)
				}, nameof(FileLoadErrorMessage));
			}

			return "";
		}

		/// <summary>
		/// Filename lookups are not served over HTTP and always give an empty string.
		/// </summary>
		public string GetCSSStr(string filename)
		{
			return string.Empty;
		}


		public string GetXamlStr(Type type, string folder = "")
		{
			string file = _configProvider.ProvideBaseURL() + "/" + folder + type.Name + ".xaml";

			try
			{
				return GetString(file).GetAwaiter().GetResult();
			}
			catch (Exception ex)
			{
				MessagingCenter.Send<FileLoadErrorMessage>(new FileLoadErrorMessage
				{
					Error = new Exception("Could not load XAML file " + file, ex)
				}, nameof(FileLoadErrorMessage));
			}

			return "";
		}

		public string GetXamlStr(string filename)
		{
			return string.Empty;
		}

		public string Translate(string key, string fallback = null)
		{
			// The download is triggered by an empty dictionary, so a served file with no entries
			// causes a new download on every call.
			if (!translations.Any())
			{
				string file = "";
				try
				{
					// Example: a French culture gives "fr", so the file is
					// {base}/Localization/Translations/fr.json.
					string lang = _localize.GetCurrentCultureInfo().TwoLetterISOLanguageName;

					file = _configProvider.ProvideBaseURL() + $"/{Folders.Translations}/{lang}.json";
					var translationsJson = GetString(file).GetAwaiter().GetResult();
					translations = JsonConvert.DeserializeObject<ConcurrentDictionary<string, TranslationItem>>(translationsJson);
				}
				catch (Exception ex)
				{
					MessagingCenter.Send<FileLoadErrorMessage>(new FileLoadErrorMessage
					{
						Error = new Exception("Could not load translation file: " + file, ex)
					}, nameof(FileLoadErrorMessage));

					// A failed download returns an empty string, not the fallback or the key, and
					// the next call tries again.
					return "";
				}
			}            

			if (translations.TryGetValue(key, out TranslationItem value))
			{
				return value.Translation;
			}
			// The lookup order is the translated text, then a non-empty fallback, then the key
			// itself.
			if (!string.IsNullOrEmpty(fallback))
			{
				return fallback;
			}
			return key;
		}

		private async Task<string> GetString(string url)
		{
			return await httpClient.GetStringAsync(url).ConfigureAwait(false);
		}
	}
}
