namespace Valrozo.Infrastructure.UI.Wpf
{
    using System;
    using System.Windows;
    using System.Windows.Data;

    /// <summary>
    ///   Converts a bool value to a <see cref = "Visibility" />.
    /// </summary>
    public class VisibilityConverter : IValueConverter
    {
        /// <summary>
        ///   Converts a Boolean value to a <see cref="Visibility"/>.
        /// </summary>
        /// <param name="value">The <see langword="bool" /> value.</param>
        /// <param name="targetType">
        ///   (Not used)
        /// </param>
        /// <param name="parameter">
        ///   (Not used)
        /// </param>
        /// <param name="culture">
        ///   (Not used)
        /// </param>
        /// <returns><see cref="Visibility.Visible"/> if <c>true</c>, otherwise <see cref="Visibility.Collapsed"/>.</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The direct cast requires a boxed bool. A null or non-bool value throws instead of
            // mapping to Collapsed.
            var boolValue = (bool)value;
            // False maps to Collapsed, not Hidden, so the element also gives up its layout space.
            return boolValue ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        ///   Converts a <see cref="Visibility"/> value to a <see langword="Boolean" />.
        /// </summary>
        /// <param name="value">The Visibility value.</param>
        /// <param name="targetType">
        ///   (Not used)
        /// </param>
        /// <param name="parameter">
        ///   (Not used)
        /// </param>
        /// <param name="culture">
        ///   (Not used)
        /// </param>
        /// <returns><c>True</c> if visibility was <see cref="Visibility.Visible"/>, otherwise <c>false</c>.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var visibility = (Visibility)value;
            // Hidden and Collapsed both convert back to false; only Visible gives true.
            return visibility == Visibility.Visible;
        }
    }
}
