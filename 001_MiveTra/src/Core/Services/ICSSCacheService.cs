/*
 * Provides CSS text either by view type and folder or by file name.
 */
using System;

namespace MiveTra.Core.Services
{
	public interface ICSSCacheService
    {
		string GetCSSStr(Type type, string folder = "");
		string GetCSSStr(string filename);
    }
}
