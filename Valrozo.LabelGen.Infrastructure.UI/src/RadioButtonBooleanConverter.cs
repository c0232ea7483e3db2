using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Data;

namespace Valrozo.LabelGen.Infrastructure.UI
{
    /// <summary>
    /// converter for booleans so they can be used with a group of radiobuttons.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance", Justification = "This is as designed.")]
    [SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces", Justification = "This is as designed.")]
    [ValueConversion(typeof(bool?), typeof(bool))]
    public class RadioButtonBooleanConverter : IValueConverter
    {
        /// <summary>
        /// Converts a boolean to true/false (for the radiobutton)
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter - passed in through xaml</param>
        /// <param name="culture">The culture.</param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The parameter must parse as a boolean, such as "True" or "false". A null parameter
            // throws, and other text throws FormatException, even when value is null.
            bool parameterValue = bool.Parse(parameter.ToString());

            if (value == null)
            {
                // A null source value leaves the radio button unchecked.
                return false;
            }

            // True only when value equals the parameter. For example, value false with parameter
            // "False" gives true.
            return !((bool)value ^ parameterValue);
        }

        /// <summary>
        /// Converts the back.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            bool parameterValue = bool.Parse(parameter.ToString());

            // Unchecking a button writes back the opposite of its parameter. A null value throws
            // on the cast.
            return !((bool)value ^ parameterValue);
        }
    }
}
