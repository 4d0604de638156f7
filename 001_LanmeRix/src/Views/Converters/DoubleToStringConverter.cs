using System;
using System.Globalization;
using Xamarin.Forms;

namespace LanmeRix.Views.Converters
{
    /// <summary>
    /// Shows a double in an Entry and reads it back; text that is not a number reads as 0.
    /// </summary>
    public class DoubleToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is double number ? number.ToString(culture) : string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return double.TryParse(value as string, NumberStyles.Float, culture, out var number) ? number : 0d;
        }
    }
}
