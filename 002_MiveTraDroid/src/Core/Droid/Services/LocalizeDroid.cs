using System.Globalization;
using System.Threading;

[assembly: Xamarin.Forms.Dependency(typeof(MiveTra.Droid.Core.Droid.Services.LocalizeDroid))]
namespace MiveTra.Droid.Core.Droid.Services
{
    public class LocalizeDroid : ILocalize
    {
        /// <summary>
        /// The device's locale as a culture: "de_AT" becomes "de-AT"; a locale .NET does not know
        /// falls back to its language.
        /// </summary>
        public CultureInfo GetCurrentCultureInfo()
        {
            var locale = Java.Util.Locale.Default;
            try
            {
                return new CultureInfo(locale.ToString().Replace("_", "-"));
            }
            catch (CultureNotFoundException)
            {
                return new CultureInfo(locale.Language);
            }
        }

        public void SetLocale(CultureInfo ci)
        {
            Thread.CurrentThread.CurrentCulture = ci;
            Thread.CurrentThread.CurrentUICulture = ci;
        }
    }
}
