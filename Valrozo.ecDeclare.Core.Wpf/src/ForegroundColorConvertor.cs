namespace Valrozo.ecDeclare.Core.Wpf
{
    using System;
    using System.Globalization;
    using System.Windows.Data;
    using System.Windows.Media;
    using Valrozo.ecDeclare.Model;

    /// <summary>
    /// Converts translatable text for binding in to foreground color definitions.
    /// </summary>
    public class ForegroundColorConvertor : IValueConverter
    {
        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="value">The value produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>A converted value.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var inputData = value as TranslatableText;
            var language = parameter as string;

            // Black only when there is text, a language name is given as the converter parameter,
            // and a translation exists for it; a missing value or parameter also gives gray.
            if (inputData != null && !string.IsNullOrEmpty(language) && inputData.HasTranslationFor(language))
            {
                return Brushes.Black;
            }

            return Brushes.Gray;
        }

        /// <summary>
        /// Converting back is not supported.
        /// </summary>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>Never returns.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only for one-way bindings; a two-way binding would throw here.
            throw new NotSupportedException();
        }
    }
}
