/*
 * A stack layout that shows a titled list of leaders. Its two bindable properties push their
 * values into named child views: TitleText goes to the BlockTitle label and ItemsSource goes to
 * the LeadersRepeaterView. A change handler runs only when a value actually changes, so the
 * defaults (an empty title and null items) are never copied to the children. Both handlers need
 * those named children to be findable by name.
 */
using Xamarin.Forms;
using MiveTra.Core.Services;
using MiveTra.Core.Helpers;
using Plugin.Connectivity;
using Akavache;
using System.Reactive.Linq;
using System.Collections;
using MiveTra.Core.Models;


namespace MiveTra
{
	[Xamarin.Forms.Xaml.XamlCompilation(Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
	public class LiveLeadersBlock : MiveTra.Core.Views.BaseStackLayout
	{
		
		public string TitleText
		{
			get {return (string)GetValue(TitleTextProperty);}
			set { SetValue(TitleTextProperty, value); }
		}
		public static readonly BindableProperty TitleTextProperty = BindableProperty.Create (
			propertyName: "TitleText",
			returnType: typeof(string),
			declaringType: typeof(LiveLeadersBlock),
			defaultValue: "",
			defaultBindingMode: BindingMode.OneWay,
			validateValue: null,
			propertyChanged: TitleTextPropertyChanged
		);
		private static void TitleTextPropertyChanged (BindableObject bindable, object oldValue, object newValue)
		{
			var control = (LiveLeadersBlock)bindable;
			string title = "";
			// A null title shows as Unknown. Any other value goes through ToString, so an empty
			// string stays empty.
			if (newValue != null) {
				title = newValue.ToString ();
			} else {
				title = "Unknown";
			}
			control.FindByName<Label> ("BlockTitle").Text = title;
		}


		public System.Collections.ICollection ItemsSource
		{
			get {return (System.Collections.ICollection)GetValue(ItemsSourceProperty);}
			set { SetValue(ItemsSourceProperty, value); }
		}
		public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create (
			propertyName: "ItemSource",
			returnType: typeof(System.Collections.ICollection),
			declaringType: typeof(LiveLeadersBlock),
			defaultValue: null,
			defaultBindingMode: BindingMode.OneWay,
			validateValue: null,
			propertyChanged: ItemSourcePropertyChanged
		);
		private static void ItemSourcePropertyChanged (BindableObject bindable, object oldValue, object newValue)
		{
			var control = (LiveLeadersBlock)bindable;
			// The new collection is handed straight to the repeater, and null is passed on as
			// null.
			control.FindByName<RepeaterView> ("LeadersRepeaterView").ItemsSource = (System.Collections.ICollection)newValue;
		}

		public LiveLeadersBlock() {
			
		}
	}
}
