namespace Valrozo.ecDeclare.Core.Wpf
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using Valrozo.ecDeclare.Model;
    using Valrozo.Infrastructure;
    using DevExpress.Xpf.Grid;

    /// <summary>
    /// Interaction logic for DirectivesView.xaml.
    /// </summary>
    public partial class DirectivesView : UserControl
    {
        /// <summary>
        /// Field <see cref="DirectivesViewModel"/>.
        /// </summary>
        private DirectivesViewModel viewModel;

        /// <summary>
        /// Initializes a new instance of the <see cref="DirectivesView" /> class.
        /// </summary>
        /// <param name="viewModel">The view model.</param>
        public DirectivesView(DirectivesViewModel viewModel)
        {
            if (viewModel == null)
            {
                throw new ArgumentNullException("viewModel", "viewModel is null.");
            }

            this.InitializeComponent();

            this.viewModel = viewModel;
            this.DataContext = viewModel;
        }

        /// <summary>
        /// Handles the FocusedRowChanged event of the TableView control.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">The <see cref="DevExpress.Xpf.Grid.FocusedRowChangedEventArgs" /> instance containing the event data.</param>
        private void TableView_FocusedRowChanged(object sender, DevExpress.Xpf.Grid.FocusedRowChangedEventArgs e)
        {
            var tableView = sender as TableView;
            if (tableView == null)
            {
                return;
            }

            // The row is looked up from the grid that raised the event, so one handler serves both
            // grids; the target is chosen by the TableView name set in the XAML.
            var directive = tableView.Grid.GetRow(e.RowData.RowHandle.Value) as Directive;

            // These names must match the x:Name values in DirectivesView.xaml; renaming either
            // view silently turns this handler into a no-op.
            if (tableView.Name == "AvailableView")
            {
                this.viewModel.SelectedInAvailableDirectives = directive;
            }
            else if (tableView.Name == "SelectedView")
            {
                this.viewModel.SelectedInUsedDirectives = directive;
            }
        }

        /// <summary>
        /// Tables the view on mouse double click.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs" /> instance containing the event data.</param>
        private void TableView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var tableView = sender as TableView;
            if (tableView == null)
            {
                return;
            }

            var hitInfo = tableView.CalcHitInfo(e.OriginalSource as DependencyObject);
            // Only double clicks on a row act, so clicks on headers or empty space do nothing. The
            // command works on the row already stored by the focus handler, not on the row
            // clicked.
            if (hitInfo.InRow)
            {
                if (tableView.Name == "AvailableView")
                {
                    this.viewModel.AddItemCommand.Execute(EmptyCommandParameter.Empty);
                }
                else if (tableView.Name == "SelectedView")
                {
                    this.viewModel.RemoveItemCommand.Execute(EmptyCommandParameter.Empty);
                }
            }
        }
    }
}
