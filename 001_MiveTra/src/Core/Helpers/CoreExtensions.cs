using System;
using MiveTra.Core.Services;
using Xamarin.Forms;

namespace MiveTra.Core.Helpers
{
	public static class CoreExtensions
	{
		/// cannot use IoCContainer in Core project due to circular dependencies. Resolved using the DependencyService instead.
		static readonly Lazy<ITranslationService> lazyTranslationService = new Lazy<ITranslationService>(() => DependencyService.Get<ITranslationService>());


		/// <summary>
		/// Resolves the translation service on first call, so it must be registered before any
		/// string is translated.
		/// </summary>
		public static string Translate(this string owner, string fallback = null)
		{
			return lazyTranslationService.Value.Translate(owner, fallback);
		}
	}
}
