/*
 * Gets and sets the culture that localization uses; the translation services read it.
 */
using System.Globalization;

namespace MiveTra
{
	public interface ILocalize
    {
        CultureInfo GetCurrentCultureInfo();
        void SetLocale(CultureInfo ci);
    }
}
