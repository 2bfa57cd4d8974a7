/*
 * Loads one translation file from the file system at construction, chosen by the device language,
 * and answers lookups from memory. If there is no file for that language, en.json is used and
 * Locale reports en-GB, so Locale always names the language of the loaded file.
 */
using System.Collections.Concurrent;
using System.Globalization;
using System.IO;
using MiveTra.Core.Models;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace MiveTra.Core.Services
{
	public class TranslationService : ITranslationService
	{
		public CultureInfo Locale { get; }

		readonly IFileSystemService _fileSystemService;
		readonly ILocalize _localize;
		readonly ConcurrentDictionary<string, TranslationItem> translations;

		public TranslationService()
		{
			_localize = DependencyService.Get<ILocalize>();
			_fileSystemService = DependencyService.Get<IFileSystemService>();

			Locale = _localize.GetCurrentCultureInfo();
			// Example: culture de-DE gives "de", so the path is Localization/Translations/de.json.
			var translationsPath = Path.Combine(Folders.Translations, Locale.TwoLetterISOLanguageName + ".json");

			if (!_fileSystemService.FileExists(translationsPath))
			{
				translationsPath = Path.Combine(Folders.Translations, "en.json");
				Locale = new CultureInfo("en-GB");
			}
			string translationsJson = _fileSystemService.ReadData(translationsPath);
			translations = JsonConvert.DeserializeObject<ConcurrentDictionary<string, TranslationItem>>(translationsJson);
		}

		public string Translate(string key, string fallback = null)
		{
			// A key not in the file returns a non-empty fallback if one is given; otherwise it
			// returns the key itself, so a missing entry shows as its key.
			if (translations.TryGetValue(key, out TranslationItem value))
			{
				return value.Translation;
			}
			if (!string.IsNullOrEmpty(fallback))
			{
				return fallback;
			}
			return key;
		}
	}
}
