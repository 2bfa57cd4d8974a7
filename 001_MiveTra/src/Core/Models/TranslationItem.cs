/*
 * The JSON shape of one translation entry, stored as a dictionary value keyed by translation key.
 */
using Newtonsoft.Json;

namespace MiveTra.Core.Models
{
	public class TranslationItem
	{
		[JsonProperty("translation")]
		public string Translation { get; set; }

		[JsonProperty("description")]
		public string Description { get; set; }
	}
}
