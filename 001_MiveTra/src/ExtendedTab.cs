/*
 * ExtendedTab is a TabbedPage whose constructor does nothing extra.
 */
using Xamarin.Forms;
using MiveTra.Core.Views;
using MiveTra.Core.Services;
using MiveTra.Core.Models;
using MiveTra.Core.Helpers;

namespace MiveTra
{
	public class ExtendedTab : TabbedPage
	{
		
		public ExtendedTab ()
		{
		}

	}
}
