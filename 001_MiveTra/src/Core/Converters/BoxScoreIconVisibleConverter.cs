/*
 * Binding converter that returns true for a value whose text is non-empty and not exactly "0", and
 * false for null, empty or "0"; converting back throws NotImplementedException.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace MiveTra.Core.Converters
{
        public class BoxScoreIconVisibleConverter : IValueConverter
        {
            public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
                if (value != null && !string.IsNullOrEmpty(value.ToString()) && value.ToString() != "0")
                {
                    return true;
                }
                return false;
            }

            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            {
                throw new NotImplementedException();
            }
        }
}
