using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MiveTra.Core.Helpers
{
	/// <summary>
	/// Lets XAML write the default class as the markup content; returns a one-item class list.
	/// </summary>
	[ContentProperty("Default")]
	public class PlatformStyleClassExtension : IMarkupExtension<List<string>> 
	{
		public string Default { get; set; }
		public string OniOS { get; set; }
		public string OnAndroid { get; set; }

		public List<string> ProvideValue(IServiceProvider serviceProvider)
		{
			// Platforms other than iOS and Android, and a platform with no class of its own, get Default.
			switch (Device.RuntimePlatform)
			{
				case Device.iOS:
					return new List<string>() { OniOS ?? Default };
				case Device.Android:
					return new List<string>() { OnAndroid ?? Default };
			}
			return new List<string>() { Default };
		}
		object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider)
		{
			return this.ProvideValue(serviceProvider);
		}
	}
}
