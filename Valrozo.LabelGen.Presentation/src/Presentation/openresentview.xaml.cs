/*
 * Shows the recently used files list and refills it from the service each time the control's
 * visibility changes, whether shown or hidden. The entries therefore follow files recorded after
 * the view model was built.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Valrozo.LabelGen.Presentation
{
    public partial class OpenResentView : UserControl
	{
        public OpenResentView(OpenResentViewModel viewModel)
        {
            if (viewModel == null)
            {
                throw new ArgumentNullException("viewModel", "viewModel is null.");
            }
            InitializeComponent();
            DataContext = viewModel;
            IsVisibleChanged += OpenResentView_IsVisibleChanged;
        }

        private void OpenResentView_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (DataContext == null)
                return;

            (DataContext as OpenResentViewModel).FillRecentlyUsedItemsCollection();
        }
	}
}
