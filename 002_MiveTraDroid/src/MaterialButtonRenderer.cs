/*
 * Gives a MaterialButton on Android the elevation set on the Forms element. Replacing the state
 * list animator with an empty one removes the default pressed-state elevation animation, so the
 * chosen value holds. Elevation is set on both the renderer and the native button when an element
 * attaches and on each Elevation change, and it is set on the button again at every Draw.
 */
using Android.Animation;
using Android.App;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android.AppCompat;
using MiveTra.Droid;
using ButtonRenderer = Xamarin.Forms.Platform.Android.AppCompat.ButtonRenderer;

[assembly: ExportRenderer(typeof(MiveTra.MaterialButton), typeof(MaterialButtonRenderer))]

namespace MiveTra.Droid
{
    public class MaterialButtonRenderer : ButtonRenderer
    {

        protected override void OnElementChanged(Xamarin.Forms.Platform.Android.ElementChangedEventArgs<Xamarin.Forms.Button> e)
        {
            base.OnElementChanged(e);

            // A null new element means the renderer is being detached, so there is nothing to
            // style.
            if (e.NewElement == null)
                return;

            var materialButton = (MaterialButton)Element;
            Control.StateListAnimator = new StateListAnimator();
            
            AndroidX.Core.View.ViewCompat.SetElevation(this, materialButton.Elevation);
            AndroidX.Core.View.ViewCompat.SetElevation(Control, materialButton.Elevation);
        }

        public override void Draw(Android.Graphics.Canvas canvas)
        {
            var materialButton = (MaterialButton)Element;
            // Setting it before every draw overwrites any elevation applied to the native button
            // elsewhere with the element's value.
            Control.Elevation = materialButton.Elevation;
            base.Draw(canvas);
        }

        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            if (e.PropertyName == "Elevation")
            {
                var materialButton = (MaterialButton)Element;
                AndroidX.Core.View.ViewCompat.SetElevation(this, materialButton.Elevation);
                AndroidX.Core.View.ViewCompat.SetElevation(Control, materialButton.Elevation);
                UpdateLayout();
            }
        }
    }
}
