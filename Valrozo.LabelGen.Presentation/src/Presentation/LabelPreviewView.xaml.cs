/*
 * Label preview control: the constructor requires a view model and sets it as data context after
 * loading the XAML, and the edit command handler passes the command parameter to it as a part id.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;
using System.Windows.Input;
using Valrozo.LabelGen.Presentation;

namespace Valrozo.LabelGen.Presentation
{
    /// <summary>
    ///     Interaction logic for LabelPreviewView.xaml
    /// </summary>
    public partial class LabelPreviewView : UserControl
    {
        public LabelPreviewView(LabelPreviewViewModel viewModel)
        {
            if (viewModel == null)
            {
                throw new ArgumentNullException("viewModel", "viewModel is null.");
            }

            this.InitializeComponent();
            this.DataContext = viewModel;
        }

        private void EditCommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            var viewModel = this.DataContext as LabelPreviewViewModel;
            // The parameter must be a string or null; any other type makes the cast throw.
            viewModel.ShowEditorForPartWithId((string)e.Parameter);
        }
    }
}
