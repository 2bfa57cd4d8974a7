/*
 * Reads view XAML from the file system and keeps it per view type, so each type's markup is read
 * once. Filename lookups skip the cache.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MiveTra.Core.Services
{
	public class XamlCacheService : IXamlCacheService
	{
		readonly Dictionary<Type, string> xamlDictionary;
		readonly IFileSystemService _fileSystemService;

		public XamlCacheService()
		{
			xamlDictionary = new Dictionary<Type, string>();
			_fileSystemService = DependencyService.Get<IFileSystemService>();			 
		}

		public string GetXamlStr(Type type, string folder)
		{
			string xaml;

			// The cache key is the type alone. Example: StartPage with folder "XAML/Pages/" reads
			// "XAML/Pages/StartPage.xaml".
			if (!xamlDictionary.TryGetValue(type, out xaml))
			{
				xaml = _fileSystemService.ReadData($"{folder}{type.Name}.xaml");
				xamlDictionary[type] = xaml;
			}
			return xaml;

		}

		public string GetXamlStr(string filename)
		{
			return _fileSystemService.ReadData(filename);
		}
	}
}
