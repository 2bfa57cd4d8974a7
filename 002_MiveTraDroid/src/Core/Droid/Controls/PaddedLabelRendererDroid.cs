/*
 * Renders a PaddedLabel on Android by converting its four padding values from sp to pixels and
 * shrinking the font until the measured text height fits inside the label height minus the
 * vertical padding. The padding fields are filled when an element first attaches and refreshed one
 * by one as each padding property changes. The shrink pass is posted to the control's queue after
 * attach and after each Text change, and only that pass applies the padding to the native view. A
 * padding change alone updates the stored value, which reaches the view the next time the pass
 * runs.
 */
using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Util;
using Android.Views;
using MiveTra.Droid.Core.Droid.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Size = Xamarin.Forms.Size;

[assembly: ExportRenderer(typeof(MiveTra.PaddedLabel), typeof(MiveTra.Droid.Core.Droid.Controls.PaddedLabelRendererDroid))]

namespace MiveTra.Droid.Core.Droid.Controls
{
	 public class PaddedLabelRendererDroid : LabelRenderer
    {
        private double paddingTopPixels;
        private double paddingLeftPixels;
        private double paddingRightPixels;
        private double paddingBottomPixels;

        public PaddedLabelRendererDroid( Context context ) : base( context )
        {
        }

        protected override void OnElementChanged( ElementChangedEventArgs<Label> e )
        {
            base.OnElementChanged( e );

            // Setup runs only when an element is attached with no previous element; swaps and
            // detaches skip it.
            if ( e.OldElement != null || this.Element == null ) return;

            var paddedLabel = ( PaddedLabel )this.Element;
            paddingTopPixels = Converters.SpToPixels( paddedLabel.PaddingTop );
            paddingLeftPixels = Converters.SpToPixels( paddedLabel.PaddingLeft );
            paddingRightPixels = Converters.SpToPixels( paddedLabel.PaddingRight );
            paddingBottomPixels = Converters.SpToPixels( paddedLabel.PaddingBottom );
            
            // Post queues the pass to run later on the UI thread rather than during element setup,
            // so it reads the control's size afterwards.
            Control.Post( ResizeFonts );
        }

        protected override void OnElementPropertyChanged( object sender, System.ComponentModel.PropertyChangedEventArgs e )
        {
            base.OnElementPropertyChanged( sender, e );

            var paddedLabel = ( PaddedLabel )this.Element;

            switch ( e.PropertyName )
            {
                case "Text":
                    Control.Post( ResizeFonts );
                    break;
                case "PaddingTop":
                    paddingTopPixels = Converters.SpToPixels( paddedLabel.PaddingTop );
                    break;
                case "PaddingLeft":
                    paddingLeftPixels = Converters.SpToPixels( paddedLabel.PaddingLeft );
                    break;
                case "PaddingRight":
                    paddingRightPixels = Converters.SpToPixels( paddedLabel.PaddingRight );
                    break;
                case "PaddingBottom":
                    paddingBottomPixels = Converters.SpToPixels( paddedLabel.PaddingBottom );
                    break;
            }
        }

        /// <summary>
        /// Only the text height is compared, and the font is only ever made smaller here, never
        /// larger again.
        /// </summary>
        private void ResizeFonts()
        {
            if ( !string.IsNullOrEmpty( Element.Text ) )
            {
                TextPaint paint = Control.Paint;
                Rect boundsOriginalText = new Rect();
                paint.GetTextBounds( Element.Text, 0, Element.Text.Length, boundsOriginalText );

                Size labelSize = new Size( Control.Width, Control.Height );

                Size originalSize = new Size( boundsOriginalText.Width(), boundsOriginalText.Height() );

                // For example, a 300 x 100 px label with 10 px padding on every side leaves 280 x
                // 80 px for the text.
                Size effectiveSize = new Size( labelSize.Width - ( paddingLeftPixels + paddingRightPixels ), labelSize.Height - ( paddingTopPixels + paddingBottomPixels ) );

                // Each round lowers the size by 1 px and measures again; with an 80 px limit and
                // 90 px of measured height, the size steps down until the height is at most 80 or
                // the size reaches 1 px.
                while ( originalSize.Height > effectiveSize.Height && Control.TextSize > 1 )
                {
                    float ts = Control.TextSize;

                    ts--;
                    Control.SetTextSize( ComplexUnitType.Px, ts );

                    paint = Control.Paint;
                    paint.GetTextBounds( Element.Text, 0, Element.Text.Length, boundsOriginalText );
                    originalSize = new Size( boundsOriginalText.Width(), boundsOriginalText.Height() );
                }

                // The pixel values are truncated to int, so 10.5 px of padding becomes 10.
                Control.SetPadding( (int)paddingLeftPixels, (int)paddingTopPixels, (int)paddingRightPixels, (int)paddingBottomPixels );
            }
        }
    }
}
