/*
 * A tab-like selector whose look switches with IsActive. When active, the arrow label and the
 * background take FocusColor, and the title label takes FocusTextColor in bold. When inactive, the
 * arrow goes transparent, the title takes TextColor in normal weight, and the background returns
 * to BGColor. Apart from BGColor, the colour properties only store their values, so a new colour
 * shows only at the next IsActive change. Every handler finds the child labels named title and
 * arrow by name.
 */
using System.Net.Http;
using System.Reactive.Linq;
using Xamarin.Forms;
using Plugin.Settings;
using MiveTra.Core.Helpers;
using MiveTra.Core.Services;
using MiveTra.Core.Views;

namespace MiveTra
{
	[Xamarin.Forms.Xaml.XamlCompilation(Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
	public class SelectorTab : MiveTra.Core.Views.BaseStackLayout
	{

		public string TitleText
		{
			get {return (string)GetValue(TitleTextProperty);}
			set { SetValue(TitleTextProperty, value); }
		}
		public static readonly BindableProperty TitleTextProperty = BindableProperty.Create (
			propertyName: "TitleText",
			returnType: typeof(string),
			declaringType: typeof(SelectorTab),
			defaultValue: "",
			defaultBindingMode: BindingMode.OneWay,
			validateValue: null,
			propertyChanged: TitleTextPropertyChanged
		);
		/// <summary>
		/// A null TitleText clears the title.
		/// </summary>
		private static void TitleTextPropertyChanged (BindableObject bindable, object oldValue, object newValue)
		{
			var control = (SelectorTab)bindable;
			control.FindByName<Label> ("title").Text = newValue?.ToString();
		}


		public Color TextColor
		{
			get {return (Color)GetValue(TextColorProperty);}
			set { SetValue(TextColorProperty, value); }
		}
		public static readonly BindableProperty TextColorProperty = BindableProperty.Create (
			propertyName: "TextColor",
			returnType: typeof(Color),
			declaringType: typeof(SelectorTab),
			defaultValue: Color.Default,
			defaultBindingMode: BindingMode.OneWay,
			validateValue: null,
			propertyChanged: TextColorPropertyChanged
		);
		/// <summary>
		/// Empty, so a new TextColor reaches the title only when IsActive next becomes false.
		/// </summary>
		private static void TextColorPropertyChanged (BindableObject bindable, object oldValue, object newValue)
		{

		}


		public Color FocusTextColor
		{
			get {return (Color)GetValue(FocusTextColorProperty);}
			set { SetValue(FocusTextColorProperty, value); }
		}
		public static readonly BindableProperty FocusTextColorProperty = BindableProperty.Create (
			propertyName: "FocusTextColor",
			returnType: typeof(Color),
			declaringType: typeof(SelectorTab),
			defaultValue: Color.Default,
			defaultBindingMode: BindingMode.OneWay,
			validateValue: null,
			propertyChanged: FocusTextColorPropertyChanged
		);
		/// <summary>
		/// Also empty. FocusColor points here too, so new FocusColor and FocusTextColor values show
		/// only when IsActive next becomes true.
		/// </summary>
		private static void FocusTextColorPropertyChanged (BindableObject bindable, object oldValue, object newValue)
		{
		}
		public Color FocusColor
		{
			get {return (Color)GetValue(FocusColorProperty);}
			set { SetValue(FocusColorProperty, value); }
		}
		public static readonly BindableProperty FocusColorProperty = BindableProperty.Create (
			propertyName: "FocusColor",
			returnType: typeof(Color),
			declaringType: typeof(SelectorTab),
			defaultValue: Color.Default,
			defaultBindingMode: BindingMode.OneWay,
			validateValue: null,
			propertyChanged: FocusTextColorPropertyChanged
		);

		public Color BGColor
		{
			get {return (Color)GetValue(BGColorProperty);}
			set { SetValue(BGColorProperty, value); }
		}
		public static readonly BindableProperty BGColorProperty = BindableProperty.Create (
			propertyName: "BGColor",
			returnType: typeof(Color),
			declaringType: typeof(SelectorTab),
			defaultValue: Color.Default,
			defaultBindingMode: BindingMode.OneWay,
			validateValue: null,
			propertyChanged: BackgroundColorPropertyChanged
		);
		/// <summary>
		/// Sets the visible background and hides the arrow. Assigning BGColor again with the same
		/// value raises no second change, so this does not recurse. An active tab keeps its focus
		/// look; the new BGColor shows when it turns inactive.
		/// </summary>
		private static void BackgroundColorPropertyChanged (BindableObject bindable, object oldValue, object newValue)
		{
			var control = (SelectorTab)bindable;
			if (control.IsActive)
				return;
			Label arrow = control.FindByName<Label> ("arrow");

			control.BackgroundColor = (Color)newValue;
			control.BGColor = (Color)newValue;
			arrow.TextColor = Color.Transparent;
		}


		public bool IsActive
		{
			get {return (bool)GetValue(IsActiveProperty);}
			set { SetValue(IsActiveProperty, value); }
		}
		/// <summary>
		/// The default is false. A change handler runs only on a real change, so setting IsActive
		/// to false on a fresh tab does not apply the inactive look; the BGColor handler does that
		/// instead.
		/// </summary>
		public static readonly BindableProperty IsActiveProperty = BindableProperty.Create (
			propertyName: "IsActive",
			returnType: typeof(bool),
			declaringType: typeof(SelectorTab),
			defaultValue: false,
			defaultBindingMode: BindingMode.OneWay,
			validateValue: null,
			propertyChanged: IsActivePropertyChanged
		);
		private static void IsActivePropertyChanged (BindableObject bindable, object oldValue, object newValue)
		{
			var control = (SelectorTab)bindable;

			Label arrow = control.FindByName<Label> ("arrow");
			Label title = control.FindByName<Label> ("title");

			// The colour properties are read at this moment, so they should be set before IsActive
			// for the first activation to use them.
			if ((bool)newValue) {
				arrow.TextColor = control.FocusColor;
				title.TextColor = control.FocusTextColor;
				title.FontAttributes = FontAttributes.Bold;
				control.BackgroundColor = control.FocusColor;
			} else {
				// This branch reverts every change the active branch made, so toggling back leaves
				// no focus styling behind.
				arrow.TextColor = Color.Transparent;
				title.TextColor = control.TextColor;
				title.FontAttributes = FontAttributes.None;
				control.BackgroundColor = control.BGColor;
			}

		}



		public SelectorTab ()
		{

		}
	}

}
