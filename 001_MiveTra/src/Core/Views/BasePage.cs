using System;
using System.IO;
using MiveTra.Core.Services;
using Xamarin.Forms;
using Xamarin.Forms.StyleSheets;
using Xamarin.Forms.Xaml;

namespace MiveTra.Core.Views
{
	/// <summary>
	/// The base ContentPage with XAML file identified by the same name as the class.
	/// </summary>
	public class BasePage : ContentPage
	{
		bool _viewIsLoaded;
		readonly bool _lazyLoad;

		public event EventHandler XamlLoaded;

		/// <summary>
		/// With lazyLoad true, the view is built only when LazyLoadView is called.
		/// </summary>
		public BasePage(bool lazyLoad = false)
		{
			_lazyLoad = lazyLoad;

			if (!lazyLoad)
				LoadView();
		}

		/// <summary>
		/// This method will load the views located in the XAML folder for this project.
		/// </summary>
		public void LazyLoadView()
		{
			// Guards against loading twice and against a manual load on eager pages.
			if (_viewIsLoaded || !_lazyLoad)
				return;

			LoadView();
		}

		#region Actions

		protected virtual void LoadView()
		{
			Type type = GetType();

			string xaml = DependencyService.Get<IXamlCacheService>().GetXamlStr(type, Folders.XamlPages);
			// Layout must be applied before the stylesheet is added so the styles have elements to
			// target.
			this.LoadFromXaml(xaml);

			string css = DependencyService.Get<ICSSCacheService>().GetCSSStr(GetType(), Folders.CSSPages);

			// An empty result means no stylesheet and is skipped.
			if (!string.IsNullOrEmpty(css))
			{
				using (var reader = new StringReader(css))
				{
					this.Resources.Add(StyleSheet.FromReader(reader));
				}
			}

			_viewIsLoaded = true;
			// Raised only after layout and styles are both in place.
			XamlLoaded?.Invoke(this, EventArgs.Empty);
		}

		#endregion
	}
}
