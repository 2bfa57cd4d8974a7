/*
 * MatchHeader is a BaseStackLayout with an empty constructor and a CloseMatch handler. CloseMatch
 * has the (sender, args) event signature and awaits PopModalAsync, removing the top modal page
 * from this view's navigation.
 */
using CarouselView.FormsPlugin.Abstractions;
using System;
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
	public class MatchHeader : MiveTra.Core.Views.BaseStackLayout
	{
        public MatchHeader()
        {
        }

		private async void CloseMatch(object sender, EventArgs args)
		{
			await this.Navigation.PopModalAsync();            
		}
	}
}
