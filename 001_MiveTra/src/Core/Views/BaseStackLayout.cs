/*
 * A stack layout that loads its content at construction from XAML/StackLayouts/, using its runtime
 * type's name for the .xaml file.
 */
using MiveTra.Core.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MiveTra.Core.Views
{
	public class BaseStackLayout : StackLayout
	{
		public BaseStackLayout()
		{
			string xaml = DependencyService.Get<IXamlCacheService>().GetXamlStr(GetType(), Folders.XamlStackLayouts);
			this.LoadFromXaml(xaml);
		}
	}
}
