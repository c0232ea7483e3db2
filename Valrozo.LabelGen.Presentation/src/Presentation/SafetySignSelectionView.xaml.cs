/*
 * Shows the symbol list of a SafetySignSelectionViewModel. It focuses the list once loaded and
 * scrolls each newly selected symbol into view.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Valrozo.LabelGen.Infrastructure;
using Valrozo.LabelGen.Model;

namespace Valrozo.LabelGen.Presentation
{
    public partial class SafetySignSelectionView : UserControl
    {
        public SafetySignSelectionView(SafetySignSelectionViewModel viewModel)
        {
            if (viewModel == null)
            {
                throw new ArgumentNullException("viewModel", "viewModel is null.");
            }

            InitializeComponent();
            this.DataContext = viewModel;

            this.Loaded += SafetySignSelectionView_Loaded;
            this.guiSymbols.SelectionChanged += GuiSymbols_SelectionChanged;
        }

        private void SafetySignSelectionView_Loaded(object sender, RoutedEventArgs e)
        {
            guiSymbols.Focus();
        }

        private void GuiSymbols_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The selection can come from the view model binding rather than a click, so the item
            // is scrolled in explicitly.
            guiSymbols.ScrollIntoView(guiSymbols.SelectedItem);
        }
    }
}
