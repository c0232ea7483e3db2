/*
 * Turns a VisibleView value into Visible when its ToString text equals the string converter
 * parameter, and into Hidden otherwise.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Valrozo.ecDeclare.Core.Wpf
{
    public class VisibleViewConverter :IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Throws if value is not a VisibleView, or if parameter is not a string.
            var visibleView = (VisibleView) value;
            var param = (string) parameter;

            if (visibleView.ToString() == param)
            {
                return Visibility.Visible;
            }

            // Hidden, unlike Collapsed, still reserves layout space.
            return Visibility.Hidden;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null; //not needed
        }
    }
}
