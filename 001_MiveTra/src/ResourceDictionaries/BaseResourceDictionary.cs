/*
 * Abstract base that fills each concrete resource dictionary from cached XAML looked up by the
 * subclass's runtime type, so subclasses need no code of their own.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.StyleSheets;
using MiveTra.Core.Services;
using MiveTra.Core.Helpers;

namespace MiveTra.ResourceDictionaries
{
    public abstract class BaseResourceDictionary : ResourceDictionary
    {
        protected BaseResourceDictionary()
        {
            var xamlService = DependencyService.Get<IXamlCacheService>();

            var xaml = xamlService.GetXamlStr(GetType(), Folders.XamlResourceDictionaries);

            this.LoadFromXaml(xaml);
        }
    }
}
