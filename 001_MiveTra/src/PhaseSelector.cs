/*
 * PhaseSelector adds only an empty constructor to BaseStackLayout.
 */
using Xamarin.Forms;
using MiveTra.Core.Helpers;
using MiveTra.Core.Models;
using System.Reactive.Linq;
using Akavache;

namespace MiveTra
{
	public class PhaseSelector : MiveTra.Core.Views.BaseStackLayout
	{
		public PhaseSelector ()
		{
			
		}
	}
}
