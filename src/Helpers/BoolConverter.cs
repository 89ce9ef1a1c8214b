/*
 * Negates a bool in both directions and, as a markup extension, hands XAML itself, so no resource
 * entry is needed.
 */
using System;
using System.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeltaRel.Helpers
{
    /// <summary>
    /// Inverts a bool; used in XAML as {Helper:BoolConverter}.
    /// </summary>
    public class BoolConverter : IValueConverter, IMarkupExtension
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Anything that is not the bool true, including null, becomes true.
            return !(value is bool b && b);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(value is bool b && b);
        }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
