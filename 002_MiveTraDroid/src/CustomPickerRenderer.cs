/*
 * Styles a CustomPicker's native control with a background drawable chosen by name, a typeface
 * from an .otf asset, no input suggestions and no focus. Any exception is swallowed, so the steps
 * after a failing one are left undone.
 */
using Android.Content;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using MiveTra.Droid;

[assembly: ExportRenderer(typeof(MiveTra.CustomPicker), typeof(CustomPickerRenderer))]
namespace MiveTra.Droid
{
    public class CustomPickerRenderer : PickerRenderer
    {
        protected override void OnElementChanged(ElementChangedEventArgs<Picker> e)
        {
            base.OnElementChanged(e);
            var customPicker = e.NewElement;

            if (Control != null)
            {
                try
                {
                    // The drawable is found by reflection on the generated Resource.Drawable class
                    // under the name IconImage + "_" + Theme, so "arrow" and "dark" give
                    // arrow_dark. An unknown name makes GetField return null, and the lookup
                    // throws.
                    var formsPicker = e.NewElement as CustomPicker;

                    // Set drawable to the UI control (UI elements inheriting from View)
                    int rID = (int)typeof(Resource.Drawable).GetField(formsPicker.IconImage + "_" + formsPicker.Theme).GetValue( null );
                    Control.Background = Resources.GetDrawable(rID);

                    // Set custom typeface   
                    var font = Android.Graphics.Typeface.CreateFromAsset(Forms.Context.ApplicationContext.Assets, GlobalVariables.PickerFont + ".otf");
                    Control.Typeface = font;

                    // Disable suggestions
                    Control.InputType = Android.Text.InputTypes.TextFlagNoSuggestions;

                    // Disable focus
                    Control.Focusable = false;

                }
                catch (System.Exception)
                {
                }
            }
        }
    }
}
