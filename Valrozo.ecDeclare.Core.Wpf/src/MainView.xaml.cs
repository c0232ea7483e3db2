#region Using Directives

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;

using Microsoft.Practices.Prism.Events;

using Valrozo.Infrastructure;

#endregion // Using Directives


namespace Valrozo.ecDeclare.Core.Wpf
{
  #region Non-Public Types

  public partial class MainView : UserControl
  {
    #region Non-Public Memebers

    private EventAggregator eventAggregator;

    private IUserSessionBase userSession;

    private MainViewModel viewModel;

    #endregion // Non-Public Memebers


    #region Construction

    public MainView(
      EventAggregator eventAggregator,
      MainViewModel viewModel,
      IUserSessionBase userSession)
    {
      // All three dependencies are checked before InitializeComponent, so a null never leaves a
      // half-built view behind.
      if (eventAggregator == null)
      {
        throw new ArgumentNullException("eventAggregator", "eventAggregator is null.");
      }

      if (viewModel == null)
      {
        throw new ArgumentNullException("viewModel", "viewModel is null.");
      }

      if (userSession == null)
      {
        throw new ArgumentNullException("userSession", "userSession is null.");
      }

      this.InitializeComponent();
      this.eventAggregator = eventAggregator;
      this.viewModel = viewModel;
      this.DataContext = this.viewModel;
      this.userSession = userSession;
      this.Loaded += MainView_Loaded;
    }

    #endregion // Construction

    #region Event Handlers

    /// <summary>
    /// Called when the selection in the list changes 
    /// (when a different menu item is selected
    /// </summary>
    /// <param name="sender">
    /// The sender.
    /// </param>
    /// <param name="e">
    /// he arguments
    /// </param>
    private void guiViewNavigation_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      // The name of the selected StackPanel is passed as the view key, so renaming
      // guiSwitchToDeclare, guiSwitchToTranslate or guiSwitchToExport in the XAML changes the key
      // the command receives.
      this.viewModel.ChangeViewCommand.Execute((e.AddedItems[0] as StackPanel).Name);
    }

    /// <summary>
    /// Called when this window is loaded.
    /// </summary>
    /// <param name="sender">
    /// The sendenr posting the event.
    /// </param>
    /// <param name="e">
    /// The event args.
    /// </param>
    private void MainView_Loaded(object sender, RoutedEventArgs e)
    {
      // Selecting the first entry raises SelectionChanged, which opens the declare view on
      // start-up.
      this.guiViewNavigation.SelectedIndex = 0;

      // Render mode can only be changed once the control has a presentation source, which is why
      // this waits for Loaded.
      if (this.userSession.UserInfo.ForceSoftwareRendering)
      {
        ((HwndSource)PresentationSource.FromVisual(this)).CompositionTarget.RenderMode = RenderMode.SoftwareOnly;
      }
    }

    #endregion // Event Handlers
  }
  #endregion // Non-Public Types
}
