/*
 * Converts sp to pixels with the display's scaled density: 10 sp at density 2.0 gives 20 px.
 */
using Android.OS;

namespace MiveTra.Droid.Core.Droid.Helpers
{
    public static class Converters
    {
        public static float SpToPixels( float sp )
        {
            return sp * ( Android.App.Application.Context.Resources.DisplayMetrics.ScaledDensity );
        }
    }
}
