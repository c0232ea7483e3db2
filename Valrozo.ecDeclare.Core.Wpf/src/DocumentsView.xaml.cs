/*
 * Code-behind for a view over a SpecificationsViewModel, which becomes its DataContext. Two grid
 * table views are told apart by Name, AvailableView and SelectedView: moving focus in one stores
 * the focused Specification as the matching selection in the view model, and double-clicking a row
 * in one runs the add or remove command, which acts on that selection.
 */
using System;
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using System.Xaml;

using Valrozo.ecDeclare.Model;
using DevExpress.Xpf.Grid;
using Valrozo.Infrastructure;

namespace Valrozo.ecDeclare.Core.Wpf
{
    public partial class DocumentsView : UserControl
    {
        private SpecificationsViewModel viewModel;

        public DocumentsView(SpecificationsViewModel viewModel)
        {
            if (viewModel == null)
            {
                throw new ArgumentNullException("viewModel", "viewModel is null.");
            }

            this.InitializeComponent();

            this.viewModel = viewModel;

            this.DataContext = viewModel;
        }

        private void TableView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            TableView tv = sender as TableView;
            if (tv == null) return;
            
            // A focused row that is not a Specification sets the selection to null.
            Specification document = tv.Grid.GetRow(e.RowData.RowHandle.Value) as Specification;

            if(tv.Name == "AvailableView")
                viewModel.SelectedInAvailableSpecifications = document;
            else
                if(tv.Name == "SelectedView")
                    viewModel.SelectedInUsedSpecifications = document;
        }

        /// <summary>
        /// для выбранного элемента в дереве доступное/использованное
        /// </summary>
        private void TableView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            TableView tv = sender as TableView;
            if (tv == null) return;
            // Hit testing lets the commands run only for clicks on data rows, not on headers or
            // empty grid space.
            TableViewHitInfo hitInfo = tv.CalcHitInfo(e.OriginalSource as DependencyObject);
            if (hitInfo.InRow)
            {
                if (tv.Name == "AvailableView")
                    viewModel.AddItemCommand.Execute(EmptyCommandParameter.Empty);
                else
                    if (tv.Name == "SelectedView")
                        viewModel.RemoveItemCommand.Execute(EmptyCommandParameter.Empty);
            }
        }
    }
}
