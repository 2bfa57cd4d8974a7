using System;
using System.Globalization;
using Xamarin.Forms;

namespace MiveTra.Core.Converters
{
    public class CountryCodeToFlagConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var code = value as string;

            // A value that is not a string gives null.
            if (code == null)
                return null;

            // Lower-casing, the same in every culture, gives one resource name per code, e.g. "GB" becomes "flag_gb".
            code = code.ToLowerInvariant();

            return $"flag_{code}";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
