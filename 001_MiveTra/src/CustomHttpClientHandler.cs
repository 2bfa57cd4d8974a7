/*
 * An HttpClientHandler whose constructor turns off proxy use for every request it sends.
 */
using System.Net.Http;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace MiveTra
{
	// Solution in http://stackoverflow.com/a/27314831
	public class CustomHttpClientHandler : HttpClientHandler
	{
		public CustomHttpClientHandler()
		{
            base.UseProxy = false;
		}
	}
}
