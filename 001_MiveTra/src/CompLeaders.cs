/*
 * Holds a competition's leaders data (field names, leaders, competition id, filter lists, and
 * common and config objects) as plain settable properties with no behaviour.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;
using MiveTra.Core.Models;
using CarouselView.FormsPlugin.Abstractions;
using System.Net.Http;
using MiveTra.Core.Services;
using MiveTra.Core.Views;
using MiveTra.Core.Helpers;
using Akavache;
using System.Reactive.Linq;
using Plugin.Connectivity;
using Newtonsoft.Json;



namespace MiveTra
{
	public class CompLeaders
    {
		public List<string> fields { get; set; }

		public Leaders leaders { get; set; }

		public string competitionId { get; set; }

		public Core.FilterLists FilterLists { get; set; }
		public Common common { get; set; }
		public Config config { get; set; }

	}
}
