/*
 * Binds the word message editor to its view model and puts keyboard focus in the message text box
 * each time the control is loaded.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Valrozo.LabelGen.Presentation
{
    public partial class WordMessageEditView : UserControl
    {
        public WordMessageEditView(WordMessageEditViewModel viewModel)
        {
            if (viewModel == null)
            {
                throw new ArgumentNullException("viewModel", "viewModel is null.");
            }

            InitializeComponent();
            this.DataContext = viewModel;
            this.Loaded += WordMessageEditView_Loaded;
        }

        private void WordMessageEditView_Loaded(object sender, RoutedEventArgs e)
        {
            guiWordMessageTextBox.Focus();
        }
    }
}
