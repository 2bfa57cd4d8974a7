/*
 * A Picker subclass with two extra bindable string properties, IconImage and Theme, which XAML or
 * bindings can set; both bind two-way by default.
 */
using Xamarin.Forms;

namespace MiveTra
{
    public class CustomPicker : Picker
    {
        /// <summary>
        /// If nothing sets these properties, IconImage reads "dropdown" and Theme reads "light".
        /// </summary>
        public static BindableProperty IconImageProperty = BindableProperty.Create(nameof(IconImage), typeof(string), typeof(CustomPicker), "dropdown", BindingMode.TwoWay);
        public static BindableProperty ThemeProperty = BindableProperty.Create(nameof(Theme), typeof(string), typeof(CustomPicker), "light", BindingMode.TwoWay);

        public string IconImage
        {
            get { return (string)GetValue(IconImageProperty); }
            set { SetValue(IconImageProperty, value); }
        }

        public string Theme
        {
            get { return (string)GetValue(ThemeProperty); }
            set { SetValue(ThemeProperty, value); }
        }
    }
}
