/*
 * Reads the app config JSON file through the platform file system service and deserializes it on
 * the first access to Config. Later accesses reuse that same object.
 */
using System;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace MiveTra.Core.Services
{
	public class AppConfigService : IAppConfigService
	{
		Lazy<AppConfig> _config = new Lazy<AppConfig>(() =>
		{
			IFileSystemService _fileSystemService = DependencyService.Get<IFileSystemService>();
			string jsonFile = _fileSystemService.ReadData(Files.AppConfig);

			return JsonConvert.DeserializeObject<AppConfig>(jsonFile);
		});

		public AppConfig Config => _config.Value;
	}
}
