/*
 * Hosts the start view: the constructor rejects a null view model, loads the markup, then makes
 * the view model the binding source.
 */
using System;
using System.Windows.Controls;

namespace Valrozo.LabelGen.Presentation
{
    public partial class StartView : UserControl
	{
        public StartView(StartViewModel viewModel)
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
