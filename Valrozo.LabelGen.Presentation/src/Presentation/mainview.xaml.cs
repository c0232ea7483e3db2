/*
 * Hosts the main workflow view: the constructor rejects a null view model, loads the markup, then
 * makes the view model the binding source.
 */
using System;
using System.Windows.Controls;

namespace Valrozo.LabelGen.Presentation
{
    public partial class MainView : UserControl
	{
        public MainView(MainViewModel viewModel)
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
