/*
 * MatchTypeSelector adds only an empty constructor, so it behaves as a plain BaseStackLayout.
 */
using Xamarin.Forms;
using MiveTra.Core.Helpers;
using MiveTra.Core.Models;
using MiveTra.Core.Services;
using System.Reactive.Linq;
using Akavache;

namespace MiveTra
{
	public class MatchTypeSelector : MiveTra.Core.Views.BaseStackLayout
	{
		public MatchTypeSelector ()
		{
			
		}
	}
}
