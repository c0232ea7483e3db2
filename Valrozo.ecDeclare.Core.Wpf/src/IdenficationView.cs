/*
 * Code-behind for the identification view, which takes its view model through the constructor and
 * uses it as the data context. A mouse-up on a border is passed to the view model's product image
 * command. A converter reports whether a language collection contains a given culture name.
 */
using Microsoft.Practices.Prism.Commands;
using Valrozo.Infrastructure;
using Unity;
using Unity.Injection;
using Unity.Lifetime;
using Unity.Resolution;
using System;
using Valrozo.ecDeclare.Infrastructure;
using System.Windows.Input;
using System.Globalization;
using System.Windows;
using Valrozo.ecDeclare.Model;
using System.Linq;
using System.Windows.Data;

namespace Valrozo.ecDeclare.Core.Wpf
{
    public partial class IdentificationView : System.Windows.Controls.UserControl
    {
        public IdentificationView(IdenficationViewModel viewModel)
        {
            if (viewModel == null)
            {
                throw new ArgumentNullException("viewmodel", "viewmodel is null.");
            }
            InitializeComponent();
            DataContext = viewModel;
        }

        /// <summary>
        /// Relies on DataContext still being the IdenficationViewModel set in the constructor, and
        /// runs the command with EmptyCommandParameter.Empty rather than any event data.
        /// </summary>
        private void Border_MouseUp(object sender, MouseButtonEventArgs e)
        {
            var vm = DataContext as IdenficationViewModel;
            vm.SelectProductImageCommand.Execute(EmptyCommandParameter.Empty);
        }
    }

    public class IsTranslatedLanguageConverter : IValueConverter
    {
        #region IValueConverter members

        /// <summary>
        /// Expects value to be a Collection&lt;Language&gt; and the converter parameter to be a
        /// culture name such as "de-DE". It returns true when any language's CultureInfo.Name
        /// equals that name exactly and case-sensitively. Any other input types, or null, give
        /// false.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {

            var languages = value as System.Collections.ObjectModel.Collection<Language>;
            var languageCode = parameter as string;

            if (languages != null && languageCode != null)
                return languages.Any(x => x.CultureInfo.Name == languageCode);

            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Conversion is one-way, so bindings using this converter must not write back to the
            // source.
            throw new NotSupportedException();
        }

        #endregion

    }
}
