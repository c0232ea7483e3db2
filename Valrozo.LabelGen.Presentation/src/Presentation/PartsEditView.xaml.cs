/*
 * Hosts the parts editor and binds it to a PartsEditViewModel; once the control is loaded it asks
 * the view model to select the first part.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Valrozo.LabelGen.Presentation
{
    public partial class PartsEditView : UserControl
    {
        public PartsEditView(PartsEditViewModel viewModel)
        {
            if (viewModel == null)
            {
                throw new ArgumentNullException("viewModel", "viewModel is null.");
            }

            InitializeComponent();
            this.DataContext = viewModel;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Runs at Loaded, when the editor region can exist; the type check skips any other
            // DataContext.
            if (this.DataContext is PartsEditViewModel viewModel)
            {
                viewModel.SetSelectedPartToFirstPart();
            }
        }
    }
}
