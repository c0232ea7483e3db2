/*
 * Code-behind that connects a DevExpress standards grid to its view model, which the constructor
 * sets as the DataContext. When focus moves in the table named "AvailableView" or "SelectedView",
 * the focused standard is stored in the matching selection property. A double-click on a row in
 * the same tables then runs the add or remove command.
 */
#region Using Directives

using System;
using System.Windows.Controls;
using System.Windows.Input;

using DevExpress.Xpf.Grid;

using Valrozo.Infrastructure;
using Valrozo.ecDeclare.Model;

#endregion // Using Directives

namespace Valrozo.ecDeclare.Core.Wpf
{
  #region Non-Public Types

  public partial class StandardsView : UserControl
  {
    #region Non-Public memebers

    private StandardsViewModel viewModel;

    #endregion // Non-Public memebers

    #region Construction

    public StandardsView(StandardsViewModel viewModel)
    {
      // The check runs before InitializeComponent, so no controls are built when the view model is
      // missing.
      if (viewModel == null)
      {
        throw new ArgumentNullException("viewModel", "viewModel is null.");
      }

      this.InitializeComponent();
      this.viewModel = viewModel;
      this.DataContext = viewModel;
    }

    #endregion // Construction

    #region Event Handlers

    /// <summary>
    /// Called when the focused row is changed.
    /// </summary>
    /// <param name="sender">
    /// The sender.
    /// </param>
    /// <param name="e">
    /// The event args.
    /// </param>
    private void TableView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
    {
      TableView tableView = sender as TableView;

      if (tableView == null)
      {
        return;
      }

      // The cast uses "as", so a row that is not a Standard yields null, and that null is still
      // stored.
      Valrozo.ecDeclare.Model.Standard standard = tableView.Grid.GetRow(e.RowData.RowHandle.Value) as Valrozo.ecDeclare.Model.Standard;

      // Each table is identified only by its Name string, so renaming a table in the XAML stops
      // these updates without an error.
      if (tableView.Name == "AvailableView")
      {
        this.viewModel.SelectedInAvailableStandards = standard;
        return;
      }

      if (tableView.Name == "SelectedView")
      {
        this.viewModel.SelectedInUsedStandards = standard;
      }
    }

    /// <summary>
    /// Called when a cell is double clicked.
    /// </summary>
    /// <param name="sender">
    /// The sender.
    /// </param>
    /// <param name="e">
    /// The event args.
    /// </param>
    private void TableView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
    {
      TableView tableView = sender as TableView;

      if (tableView == null)
      {
        return;
      }

      TableViewHitInfo hitInfo = tableView.CalcHitInfo(e.OriginalSource as System.Windows.DependencyObject);

      // Only double-clicks that land inside a row reach the commands.
      if (hitInfo.InRow)
      {
        if (tableView.Name == "AvailableView")
        {
          // The clicked row is not passed, because the command receives
          // EmptyCommandParameter.Empty.
          this.viewModel.AddItemCommand.Execute(EmptyCommandParameter.Empty);
        }
        else if (tableView.Name == "SelectedView")
        {
          this.viewModel.RemoveItemCommand.Execute(EmptyCommandParameter.Empty);
        }
      }
    }

    #endregion // Event Handlers
  }
  #endregion // Non-Public Types
}
