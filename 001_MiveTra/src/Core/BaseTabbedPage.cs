/*
 * Tabbed page base that loads the XAML looked up for the concrete subclass type, then adds a style
 * sheet parsed from that type's cached CSS when that text is non-empty, so a page without CSS
 * still loads.
 */
using System;
using System.IO;
using MiveTra.Core.Services;
using Xamarin.Forms;
using Xamarin.Forms.StyleSheets;
using Xamarin.Forms.Xaml;

namespace MiveTra.Core
{
    public class BaseTabbedPage : TabbedPage
    {
        public BaseTabbedPage()
        {
            var xaml = DependencyService.Get<IXamlCacheService>().GetXamlStr(GetType(), Folders.XamlTabbedPages);
            this.LoadFromXaml(xaml);

            var css = DependencyService.Get<ICSSCacheService>().GetCSSStr(GetType(), Folders.CSSPages);

            if (!String.IsNullOrEmpty(css))
            {
                using (var reader = new StringReader(css))
                {
                    Resources.Add(StyleSheet.FromReader(reader));
                }
            }
        }
    }
}
