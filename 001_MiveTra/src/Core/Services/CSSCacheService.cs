/*
 * Returns page CSS read from the file system and keeps it per view type, so each existing
 * stylesheet is read only on the first request.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;


namespace MiveTra.Core.Services
{
	public class CSSCacheService : ICSSCacheService
	{
		readonly Dictionary<Type, string> cssDictionary;
		readonly IFileSystemService _fileSystemService;

		public CSSCacheService()
		{
			cssDictionary = new Dictionary<Type, string>();
			_fileSystemService = DependencyService.Get<IFileSystemService>();
		}

		public string GetCSSStr(Type type, string folder = "")
		{
			string file = folder + type.Name + ".css";
			string css = "";

			// A missing file yields the empty string and is never cached. TryGetValue runs only
			// when the file exists, and on a hit it fills css itself. Example: LoginPage with
			// folder "CSS/Pages/" checks "CSS/Pages/LoginPage.css".
			if (_fileSystemService.FileExists(file) && !cssDictionary.TryGetValue(type, out css))
			{
				css = _fileSystemService.ReadData($"{folder}{type.Name}.css");
				cssDictionary[type] = css;
			}

			return css;
		}

		public string GetCSSStr(string filename)
		{
			return _fileSystemService.ReadData(filename);
		}
	}
}
