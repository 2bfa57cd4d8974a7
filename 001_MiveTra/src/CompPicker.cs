/*
 * Declares CompPicker, a BaseStackLayout subclass that adds only an empty constructor, so it
 * behaves exactly like a plain BaseStackLayout.
 */
using CarouselView.FormsPlugin.Abstractions;
using System.Net.Http;
using System.Reactive.Linq;
using Akavache;
using Plugin.Connectivity;
using Xamarin.Forms;
using Plugin.Settings;
using MiveTra.Core.Helpers;
using MiveTra.Core.Models;
using MiveTra.Core.Services;
using MiveTra.Core.Views;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MiveTra
{
	public class CompPicker : MiveTra.Core.Views.BaseStackLayout
	{
		public CompPicker ()
		{
			
		}
	}
}
