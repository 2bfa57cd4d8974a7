/*
 * A XAML markup extension that returns the resource string for Text from
 * MiveTra.Core.Resx.AppResources in this assembly, using the culture chosen in the constructor.
 * The Obsolete attribute is set as an error, so C# code that references it fails to compile.
 */
using MiveTra.Core.Helpers;
using System;
using System.Reflection;
using System.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MiveTra
{
    [ContentProperty("Text")]
    [Obsolete("This markup extension is obsolete. Please use TranslateExtension instead", true)]
    public class TranslateResExtension : IMarkupExtension
    {
        readonly System.Globalization.CultureInfo ci;

        const string ResourceId = "MiveTra.Core.Resx.AppResources";

        public TranslateResExtension()
        {
            // Only iOS and Android set the culture. On any other platform ci stays null, and
            // ResourceManager then uses the current UI culture.
            switch(Xamarin.Forms.Device.RuntimePlatform)
            {
                case Device.iOS:
                    var iosLocalize = DependencyService.Get<ILocalize>();
                    ci = iosLocalize.GetCurrentCultureInfo();
                    break;
                case Device.Android:
                    var androidLocalize = DependencyService.Get<ILocalize>();
                    ci = androidLocalize.GetCurrentCultureInfo();
                    break;

            }
        }

        public string Text { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            // Null Text gives an empty string without any lookup.
            if (Text == null)
                return "";

            // A new ResourceManager is created for every lookup.
            ResourceManager rm = new ResourceManager(ResourceId, typeof(TranslateResExtension).GetTypeInfo().Assembly);
            var translatedString = rm.GetString(Text, ci);
            // A missing key falls back to the key itself; for example, Text "Teams" with no entry
            // yields "Teams".
            if (translatedString == null)
            {
                translatedString = Text;
                // HACK: returns the key, which GETS DISPLAYED TO THE USER
            }
            return translatedString;
        }
    }
}
