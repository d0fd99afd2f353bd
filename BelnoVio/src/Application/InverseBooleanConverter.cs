/*
 * Binding value converter that negates a boolean for one-way use: Convert rejects any target type
 * other than bool and casts the value, while ConvertBack always throws.
 */
using System.Globalization;

namespace BelnoVio.Application
{
    public class InverseBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (targetType != typeof(bool))
            {
                throw new InvalidOperationException("The target must be a boolean");
            }

            return !(bool)value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
