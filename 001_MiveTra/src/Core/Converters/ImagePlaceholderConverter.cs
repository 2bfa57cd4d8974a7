/*
 * Binding converter that swaps a null bound value for the converter parameter, such as a
 * placeholder image name, and returns any other value unchanged; ConvertBack throws
 * NotImplementedException.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace MiveTra.Core.Converters
{
    public class ImagePlaceholderConverter : IValueConverter
    {

        public ImagePlaceholderConverter()
        {
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only null is replaced; an empty string passes through as it is.
            if (value == null)
            {
                return parameter;
            }
            else
            {
                return value;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
