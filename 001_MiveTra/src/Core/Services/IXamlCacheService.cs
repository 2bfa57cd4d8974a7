/*
 * Provides XAML markup either by view type and folder or by file name.
 */
using System;

namespace MiveTra.Core.Services
{
	public interface IXamlCacheService
    {
		string GetXamlStr(Type type, string folder = "");
		string GetXamlStr(string filename);
	}
}
