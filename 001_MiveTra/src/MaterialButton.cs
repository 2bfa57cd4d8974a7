/*
 * A Button subclass with a bindable float Elevation property that XAML or bindings can set; it
 * defaults to 4 and binds two-way by default.
 */
using Xamarin.Forms;

namespace MiveTra
{
    public class MaterialButton : Button
    {
        public static BindableProperty ElevationProperty = BindableProperty.Create(nameof(Elevation), typeof(float), typeof(MaterialButton), 4f, BindingMode.TwoWay);

        public float Elevation
        {
            get { return (float)GetValue(ElevationProperty); }
            set { SetValue(ElevationProperty, value); }
        }
    }
}
