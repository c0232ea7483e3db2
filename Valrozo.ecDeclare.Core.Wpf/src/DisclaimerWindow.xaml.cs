/*
 * Window that shows the disclaimer through its view model and closes itself when the view model
 * raises its finish event. When it loads, it switches to software-only rendering if the user's
 * settings ask for it.
 */
namespace Valrozo.ecDeclare.Core.Wpf {
    using System;
    using System.Windows;
    using System.Windows.Interop;

    using Valrozo.ecDeclare.Infrastructure.UI;
    using Valrozo.Infrastructure;

    public partial class DisclaimerWindow : Window, IDisclaimerWindow {
        private IUserSessionBase userSession;
        private DisclaimerWindowViewModel viewModel;

        public DisclaimerWindow(DisclaimerWindowViewModel viewModel, IUserSessionBase userSession) {
            if (viewModel == null) {
                throw new ArgumentNullException("viewModel", "viewModel is null.");
            }

            if (userSession == null) {
                throw new ArgumentNullException("userSession", "userSession is null.");
            }

            this.InitializeComponent();
            this.viewModel = viewModel;
            // This subscription is what lets the OK command close the window, because the view
            // model holds no reference to the window.
            this.viewModel.FinishEditingEvent += this.ViewModel_FinishEditingEvent;
            this.DataContext = this.viewModel;
            this.userSession = userSession;
            this.Loaded += this.DisclaimerWindow_Loaded;
        }

        private void ViewModel_FinishEditingEvent(object sender, EventArgs e) {
            this.Close();
        }

        private void DisclaimerWindow_Loaded(object sender, RoutedEventArgs e) {
            // The presentation source exists only after the window has been loaded. That is why
            // this check runs in the Loaded handler rather than in the constructor.
            if (this.userSession.UserInfo.ForceSoftwareRendering) {
                HwndSource _hwndSource = PresentationSource.FromVisual(this) as HwndSource;
                HwndTarget target = _hwndSource.CompositionTarget;
                target.RenderMode = RenderMode.SoftwareOnly;
            }
        }
    }
}
