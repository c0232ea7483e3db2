using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Input;

namespace Valrozo.LabelGen.Presentation
{
  /// <summary>
  /// Code behind for About window.
  /// </summary>
  public partial class About
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="About"/> class.
    /// </summary>
    /// <param name="viewModel">The view model.</param>
    /// <exception cref="ArgumentNullException"><paramref name="viewModel"/> is null.</exception>
    public About(AboutModel viewModel)
    {
      if (viewModel == null)
      {
        throw new ArgumentNullException("viewModel", "viewModel is null.");
      }

      this.InitializeComponent();
      // With the main window as owner, this window stays in front of it.
      this.Owner = Application.Current.MainWindow;
      this.DataContext = viewModel;
    }

    /// <summary>
    /// Window MouseLeftButtonUp event.
    /// </summary>
    /// <param name="sender">Sender.</param>
    /// <param name="e">MouseButtonEventArgs.</param>
    private void Window_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
    {
      // A left click anywhere on the window closes it.
      this.Close();
    }
  }
}
