/*
 * Resource dictionary filled from the XAML cached for this type.
 */
using MiveTra.Core.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MiveTra.ResourceDictionaries
{
    public class FontsDict : BaseResourceDictionary
    {
        public FontsDict()
        {

        }
    }
}
