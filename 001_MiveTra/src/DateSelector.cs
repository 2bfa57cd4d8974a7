/*
 * DateSelector adds only an empty constructor, so it behaves as a plain BaseStackLayout.
 */
using System.Reactive.Linq;
using Xamarin.Forms;
using MiveTra.Core.Helpers;
using MiveTra.Core.Services;
using MiveTra.Core.Models;
using MiveTra.Core.Views;

namespace MiveTra
{
	public class DateSelector : MiveTra.Core.Views.BaseStackLayout
	{
		public DateSelector ()
		{
			
		}
	}
}
