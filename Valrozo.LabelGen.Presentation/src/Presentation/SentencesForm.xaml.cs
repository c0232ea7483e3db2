using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Input;

using Microsoft.Practices.Prism.Modularity;

namespace Valrozo.LabelGen.Presentation
{
  /// <summary>
  /// Interaction logic for SentencesForm.xaml
  /// </summary>
  public partial class SentencesForm : Window
  {
    /// <summary>
    /// The view model.
    /// </summary>
    private SentencesFormModel viewmodel;

    /// <summary>
    /// Initializes a new instance of the <see cref="SentencesForm"/> class.
    /// </summary>
    /// <param name="viewModel">The view model.</param>
    /// <exception cref="ArgumentNullException"><paramref name="viewModel"/> is null.</exception>
    public SentencesForm(SentencesFormModel viewModel)
    {
      if (viewModel == null)
      {
        throw new ArgumentNullException("viewModel", "viewModel is null.");
      }

      this.InitializeComponent();
      // The reference is kept to subscribe to the view model's finish event below.
      this.viewmodel = viewModel;
      this.DataContext = viewModel;

      // Close Window from ViewModel instance
      viewmodel.FinishEditingEvent += (sender, e) => this.Close();

      // A double-click on a row selects or deselects its sentence.
      this.tableView.MouseDoubleClick += (sender, e) => viewmodel.SelectFocusedRowCommand.Execute(this.tableView.SelectedItem);

      // Mouse.OverrideCursor applies to the whole application. Clearing it when the form activates
      // brings back the normal cursor.
      this.Activated += (sender, e) =>
        {
          Mouse.OverrideCursor = null;
        };
    }
  }
}
