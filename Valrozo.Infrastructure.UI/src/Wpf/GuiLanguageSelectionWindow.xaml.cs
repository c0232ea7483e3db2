/*
 * Shows the language selection view model in a window: the constructor makes it the data context
 * and closes the window when it raises its finish-editing event. Once loaded, the window switches
 * to software rendering if the user settings ask for it.
 */
namespace Valrozo.Infrastructure.UI.Wpf
{
    using System;
    using System.Windows;
    using System.Windows.Interop;
    using System.Windows.Media;

    public partial class GuiLanguageSelectionWindow : Window, IGuiLanguageSelectionWindow
    {
        /// <summary>
        /// Kept because the session's settings are only read later, in the Loaded handler.
        /// </summary>
        private readonly IUserSessionBase userSession;
        public GuiLanguageSelectionWindow(GuiLanguageSelectionWindowViewModel viewModel, IUserSessionBase userSession)
        {
            if (viewModel == null)
            {
                throw new ArgumentNullException(nameof(viewModel), "viewModel is null.");
            }

            if (userSession == null)
            {
                throw new ArgumentNullException(nameof(userSession), "userSession is null.");
            }

            InitializeComponent();
            viewModel.FinishEditingEvent += ViewModel_FinishEditingEvent;
            DataContext = viewModel;

            this.userSession = userSession;
            // Rendering is set on Loaded because the window gets its HwndSource only once it is
            // shown.
            Loaded += GuiLanguageSelectionWindow_loaded;
        }

        /// <summary>
        /// The interface call goes straight to the modal Window.ShowDialog and returns its result.
        /// </summary>
        bool? IGuiLanguageSelectionWindow.ShowDialog()
        {
            return ShowDialog();
        }

        private void ViewModel_FinishEditingEvent(object sender, EventArgs e)
        {
            Close();
        }

        private void GuiLanguageSelectionWindow_loaded(object sender, RoutedEventArgs e)
        {
            if (userSession.UserInfo.ForceSoftwareRendering)
            {
                HwndSource source = PresentationSource.FromVisual(this) as HwndSource;
                var target = source.CompositionTarget;
                // This changes rendering for this window's own composition target only, not for
                // the whole application.
                target.RenderMode = RenderMode.SoftwareOnly;
            }
        }
    }
}
