/*
 * Maps translation keys to display text for the culture given by Locale.
 */
using System.Globalization;

namespace MiveTra.Core.Services
{
	public interface ITranslationService
	{
		CultureInfo Locale { get; }

		string Translate(string key, string fallback = null);
	}
}
