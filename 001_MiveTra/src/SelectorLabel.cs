/*
 * A bordered, selectable label whose look switches between a plain normal style and a bold focus
 * style. Each handler finds the named children "title", "topLine", "bottomLine", "leftLine" and
 * "rightLine" with FindByName and paints them directly. IsActive picks the style: true applies
 * FocusTextColor and FocusBGColor with bold text, and false applies TextColor and BGColor with
 * plain text. The four colour properties mostly hold values for these handlers to read; of them,
 * only TextColor repaints on its own, and only while the label is inactive. TitleText is copied
 * into the title label's text.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using MiveTra.Core.Views;

namespace MiveTra
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public class SelectorLabel : BaseStackLayout
    {
        /// <summary>
        /// The default is an empty string, and Xamarin.Forms does not raise propertyChanged for a
        /// default value, so the title label keeps its own text until TitleText is first set.
        /// </summary>
        public static readonly BindableProperty TitleTextProperty =
            BindableProperty.Create(
                propertyName: "TitleText",
                returnType: typeof(string),
                declaringType: typeof(SelectorLabel),
                defaultValue: "",
                defaultBindingMode: BindingMode.OneWay,
                propertyChanged: TitleTextPropertyChanged);
		public string TitleText
		{
            get { return (string)GetValue(TitleTextProperty); }
            set { SetValue(TitleTextProperty, value); }
		}

		private static void TitleTextPropertyChanged(BindableObject bindable, object oldValue, object newValue)
		{
			var view = (SelectorLabel)bindable;
			// A null value changes nothing. Setting "Hot" and then null leaves "Hot" on screen.
			if (newValue != null)
			{
                view.FindByName<Label>("title").Text = newValue.ToString();
			}
		}


        /// <summary>
        /// TextColor is the title colour in the inactive style. Its handler also repaints the
        /// background and border, which is how a new label gets its first inactive look.
        /// </summary>
        public static readonly BindableProperty TextColorProperty =
            BindableProperty.Create(
                propertyName: "TextColor",
                returnType: typeof(Color),
                declaringType: typeof(SelectorLabel),
                defaultValue: Color.Default,
                defaultBindingMode: BindingMode.OneWay,
                propertyChanged: TextColorPropertyChanged);
        public Color TextColor
        {
            get { return (Color)GetValue(TextColorProperty); }
            set { SetValue(TextColorProperty, value); }
        }

        private static void TextColorPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var view = (SelectorLabel)bindable;
            // An active label keeps its focus look; the new TextColor shows when it turns inactive.
            if (view.IsActive)
                return;
            // These lookups are repeated on every change rather than cached, so the handler always
            // paints the current named children.
            var titleLabel = view.FindByName<Label>("title");
            var topLine = view.FindByName<BoxView>("topLine");
            var leftLine = view.FindByName<BoxView>("leftLine");
            var rightLine = view.FindByName<BoxView>("rightLine");
            var bottomLine = view.FindByName<BoxView>("bottomLine");

            // A TextColor change on an inactive label applies the inactive look and clears bold,
            // using the BGColor held at that moment. So set BGColor before TextColor.
            titleLabel.TextColor = view.TextColor;
            titleLabel.FontAttributes = FontAttributes.None;
            // All four border lines take the same colour as the background. This makes the border
            // invisible in this style and leaves only the fill colour.
            topLine.Color = view.BGColor;
            bottomLine.Color = view.BGColor;
            leftLine.Color = view.BGColor;
            rightLine.Color = view.BGColor;
            view.BackgroundColor = view.BGColor;
        }

        /// <summary>
        /// BGColor is the fill and border colour of the inactive style. It is read only when
        /// TextColor changes on an inactive label or when IsActive becomes false.
        /// </summary>
        public static readonly BindableProperty BGColorProperty =
            BindableProperty.Create(
                propertyName: "BGColor",
                returnType: typeof(Color),
                declaringType: typeof(SelectorLabel),
                defaultValue: Color.Default,
                defaultBindingMode: BindingMode.OneWay,
                propertyChanged: BackgroundColorPropertyChanged);
        public Color BGColor
        {
            get { return (Color)GetValue(BGColorProperty); }
            set { SetValue(BGColorProperty, value); }
        }

        private static void BackgroundColorPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var view = (SelectorLabel)bindable;
        }

        /// <summary>
        /// FocusTextColor is read only when IsActive becomes true. Changing it while the label is
        /// active has no effect until IsActive is set false and then true again.
        /// </summary>
        public static readonly BindableProperty FocusTextColorProperty =
            BindableProperty.Create(
                propertyName: "FocusTextColor",
                returnType: typeof(Color),
                declaringType: typeof(SelectorLabel),
                defaultValue: Color.Default,
                defaultBindingMode: BindingMode.OneWay,
                propertyChanged: FocusTextColorPropertyChanged);
        public Color FocusTextColor
        {
            get { return (Color)GetValue(FocusTextColorProperty); }
            set { SetValue(FocusTextColorProperty, value); }
        }

        private static void FocusTextColorPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var view = (SelectorLabel)bindable;
        }

        /// <summary>
        /// FocusBGColor fills the background and all four border lines while the label is active,
        /// and it is read at the same moment as FocusTextColor.
        /// </summary>
        public static readonly BindableProperty FocusBGColorProperty =
            BindableProperty.Create(
                propertyName: "FocusBGColor",
                returnType: typeof(Color),
                declaringType: typeof(SelectorLabel),
                defaultValue: Color.Default,
                defaultBindingMode: BindingMode.OneWay,
                propertyChanged: FocusBackgroundColorPropertyChanged);
        public Color FocusBGColor
        {
            get { return (Color)GetValue(FocusBGColorProperty); }
            set { SetValue(FocusBGColorProperty, value); }
        }

        private static void FocusBackgroundColorPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var view = (SelectorLabel)bindable;
        }

        /// <summary>
        /// The default is false, and setting false on a new label raises no change. The inactive
        /// look therefore comes from the TextColor handler, not from this property.
        /// </summary>
        public static readonly BindableProperty IsActiveProperty =
            BindableProperty.Create(
                propertyName: "IsActive",
                returnType: typeof(bool),
                declaringType: typeof(SelectorLabel),
                defaultValue: false,
                defaultBindingMode: BindingMode.OneWay,
                propertyChanged: IsActivePropertyChanged);
        public bool IsActive
        {
            get { return (bool)GetValue(IsActiveProperty); }
            set { SetValue(IsActiveProperty, value); }
        }

        private static void IsActivePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var view = (SelectorLabel)bindable;
            var titleLabel = view.FindByName<Label>("title");
            var topLine = view.FindByName<BoxView>("topLine");
            var leftLine = view.FindByName<BoxView>("leftLine");
            var rightLine = view.FindByName<BoxView>("rightLine");
            var bottomLine = view.FindByName<BoxView>("bottomLine");

            // The change event only fires when the value actually changes, so each branch runs on
            // a real switch. For example, setting true twice paints the focus look once.
            if ((bool)newValue)
            {
				titleLabel.TextColor = view.FocusTextColor;
                // Bold marks the active label. The inactive branch and the TextColor handler both
                // reset it to None.
                titleLabel.FontAttributes = FontAttributes.Bold;
                topLine.Color = view.FocusBGColor;
                bottomLine.Color = view.FocusBGColor;
                leftLine.Color = view.FocusBGColor;
                rightLine.Color = view.FocusBGColor;
                view.BackgroundColor = view.FocusBGColor;
            }
            else
            {
                // This branch does the same as the TextColor handler, so leaving focus restores
                // whatever TextColor and BGColor hold at that moment.
                titleLabel.TextColor = view.TextColor;
                titleLabel.FontAttributes = FontAttributes.None;
				topLine.Color = view.BGColor;
				bottomLine.Color = view.BGColor;
				leftLine.Color = view.BGColor;
				rightLine.Color = view.BGColor;
				view.BackgroundColor = view.BGColor;
            }
        }

		/// <summary>
		/// The constructor sets no values. Every look is applied later by the property handlers
		/// once values are set.
		/// </summary>
		public SelectorLabel()
        {
        }

    }
}
