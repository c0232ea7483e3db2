/*
 * Shows the about box for an AboutModel as a window owned by the application's main window, and
 * closes it on a left mouse button release. When the session's user info asks for software
 * rendering, the window switches its own composition target to software-only once it has loaded.
 */
using System.Windows;
using System.Windows.Input;
using Valrozo.ecDeclare.Infrastructure.UI.Wpf;
using System;
using Valrozo.Infrastructure;
using System.Windows.Interop;
using System.Windows.Media;

namespace Valrozo.ecDeclare.Core.Wpf
{
    /// <summary>
    ///     Program informations for this software.
    /// </summary>
    public partial class About : Window, IAboutForm
    {
        private IUserSessionBase userSession;

        public About(AboutModel viewModel,IUserSessionBase userSession)
        {
            if (viewModel == null)
            {
                throw new ArgumentNullException("viewModel", "viewModel is null.");
            }

            if (userSession == null)
            {
                throw new ArgumentNullException("userSession","userSession is null.");
            }

            this.InitializeComponent();
            Owner = Application.Current.MainWindow;
            this.DataContext = viewModel;
            this.userSession = userSession;
            // The HwndSource exists only after the window has a native handle, so the render mode
            // is set on Loaded rather than in the constructor.
            Loaded += this.AboutWindow_Loaded;
        }


        private void AboutWindow_Loaded(object sender, RoutedEventArgs e)
        {
            if (userSession.UserInfo.ForceSoftwareRendering)
            {
                var hwnd = PresentationSource.FromVisual(this) as HwndSource;
                var target = hwnd.CompositionTarget;
                // This changes only this window's composition target; other windows keep their own
                // render mode.
                target.RenderMode = RenderMode.SoftwareOnly;
            }
        }
        
        /// <summary>
        ///     Handles the Form close action for mouse up.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">The <see cref="MouseButtonEventArgs" /> instance containing the event data.</param>
        private void Window_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.Close();
        }
    }
}
