/*
 * Hosts the new-label view: the constructor rejects a null view model, loads the markup, then
 * makes the view model the binding source.
 */
using System;
using System.Windows.Controls;

namespace Valrozo.LabelGen.Presentation
{
    public partial class NewLabelView : UserControl
	{
        public NewLabelView(NewLabelViewModel viewModel)
        {
            if (viewModel == null)
            {
                throw new ArgumentNullException("viewModel", "viewModel is null.");
            }
            InitializeComponent();
            DataContext = viewModel;
        }
	}
}
