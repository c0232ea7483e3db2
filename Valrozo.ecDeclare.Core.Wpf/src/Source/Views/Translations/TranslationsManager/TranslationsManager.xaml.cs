#region Using Directives

using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;

using Valrozo.Infrastructure;

#endregion // Using Directives


namespace Valrozo.ecDeclare.Core.Wpf.Source.Views.Translations.TranslationsManager
{
  #region Non-Public Typess

  /// <summary>
  /// This class is the window for managing the translations.
  /// </summary>
  public partial class TranslationsManager : Window
  {
    #region Non-Public Memebers

    /// <summary>
    /// The user session.
    /// </summary>
    private IUserSessionBase userSession;

    /// <summary>
    /// The view model binded to the window.
    /// </summary>
    private TranslationsManagerViewModel viewmodel;

    #endregion // Non-Public Memebers


    #region Construction

    /// <summary>
    /// Constructor initialize a new instance of the
    /// <see cref="TranslationsManager"/>.
    /// </summary>
    /// <param name="viewModel">
    /// The view model binded to the window.
    /// </param>
    /// <param name="userSession">
    /// The user session.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// ViewModel or userSession is null.
    /// </exception>
    public TranslationsManager(TranslationsManagerViewModel viewModel, IUserSessionBase userSession)
    {
      // Both arguments are checked before InitializeComponent, so a null never leaves a half-built
      // window behind.
      if (viewModel == null)
      {
        throw new ArgumentNullException("viewModel", "viewModel is null.");
      }

      if (userSession == null)
      {
        throw new ArgumentNullException("userSession", "userSession is null.");
      }

      InitializeComponent();

      this.viewmodel = viewModel;
      // The window closes itself when the view model signals that editing is finished; the window
      // never unsubscribes, so the view model holds a reference to it for as long as the view
      // model lives.
      this.viewmodel.FinishEditingEvent += new EventHandler<EventArgs>(Viewmodel_FinishEditingEvent);
      this.DataContext = viewModel;
      this.userSession = userSession;
      // Software rendering is set on Loaded, not here, because the window has no HwndSource until
      // it is shown.
      this.Loaded += TranslationsManager_Loaded;
    }

    #endregion // Construction

    #region Event Handlers

    /// <summary>
    /// Called the view is loaded.
    /// </summary>
    /// <param name="sender">
    /// The object sending the message.
    /// </param>
    /// <param name="e">
    /// The event args.
    /// </param>
    private void TranslationsManager_Loaded(object sender, RoutedEventArgs e)
    {
      // The cast to HwndSource holds only once the window is on screen; before Loaded,
      // PresentationSource.FromVisual gives no source to set the render mode on.
      if (userSession.UserInfo.ForceSoftwareRendering)
      {
        ((HwndSource)PresentationSource.FromVisual(this)).CompositionTarget.RenderMode = RenderMode.SoftwareOnly;
      }
    }

    /// <summary>
    /// Called when the mouse button has been double clicked ont the row in which the translation is.
    /// </summary>
    /// <param name="sender">
    /// The object sending the message.
    /// </param>
    /// <param name="e">
    /// The event args.
    /// </param>
    private void Translations_MouseDown(object sender, MouseButtonEventArgs e)
    {
      // MouseDown fires for every click, so only the second click of a double click toggles the
      // language; single clicks are ignored.
      if (e.ClickCount != 2)
      {
        return;
      }

      // The handler sits on the Grid of each language template, so the sender's DataContext is the
      // language item of that row.
      FrameworkElement frameworkElement = sender as FrameworkElement;

      if (frameworkElement != null)
      {
        LanguageViewModel language = frameworkElement.DataContext as LanguageViewModel;

        if (language != null)
        {
          // Each double click flips the selection, so double-clicking twice returns the language
          // to its earlier state.
          language.Selected = !language.Selected;
        }
      }
    }

    /// <summary>
    /// Called then end editing event is called in view model.
    /// </summary>
    /// <param name="sender">
    /// The object sending the message.
    /// </param>
    /// <param name="e">
    /// The event args.
    /// </param>
    private void Viewmodel_FinishEditingEvent(object sender, EventArgs e)
    {
      Close();
    }
    #endregion // Event Handlers
  }
  #endregion // Non-Public Types
}
