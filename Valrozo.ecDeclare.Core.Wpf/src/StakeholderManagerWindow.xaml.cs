using System;
using System.Windows;
using System.Windows.Interop;
using Valrozo.ecDeclare.Model;
using Valrozo.Infrastructure;
using Valrozo.Infrastructure.UI.Wpf;

namespace Valrozo.ecDeclare.Core.Wpf
{
    /// <summary>
    /// A window for manage of stakeholders
    /// </summary>
    public partial class StakeholderManagerWindow: Window
    {
        private IUserSessionBase userSession;
        private StakeholderManagerViewModel viewModel;

        /// <summary>
        /// Initializes a new instance of the <see cref="StakeholderManagerWindow"/> class.
        /// </summary>
        /// <param name="viewModel">The view model.</param>
        /// <exception cref="ArgumentNullException">viewModel is null.</exception>
        public StakeholderManagerWindow(StakeholderManagerViewModel viewModel, IUserSessionBase userSession)
        {
            if (viewModel == null)
            {
                throw new ArgumentNullException("viewModel", "viewModel is null.");
            }

            if (userSession == null)
            {
                throw new ArgumentNullException("userSession", "userSession is null.");
            }

            // The component is built before the data context is set, so bindings resolve against
            // the view model once it is assigned.
            this.InitializeComponent();
            this.viewModel = viewModel;
            // The view model finishing its editing closes this window.
            this.viewModel.FinishEditingEvent += ViewModel_FinishEditingEvent;
            this.DataContext = this.viewModel;

            this.userSession = userSession;
            this.Loaded += StakholdersManagerWindow_Loaded;
        }

        /// <summary>
        /// Gets the selected stakeholder.
        /// </summary>
        public Stakeholder SelectedStakeholder
        {
            get
            {
                return this.viewModel.SelectedStakeholder;
            }
        }

        /// <summary>
        /// Loads and sets the user environment of this surface.
        /// </summary>
        public void LoadAndSetEnvironment()
        {
            this.viewModel.LoadData();
        }

        /// <summary>
        /// Handles the Loaded event of the StakholdersManagerWindow control.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event.</param>
        private void StakholdersManagerWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Setting is read only once the window is loaded, because the HwndSource and its
            // composition target exist only after that.
            if (this.userSession.UserInfo.ForceSoftwareRendering)
            {
                var source = PresentationSource.FromVisual(this) as HwndSource;
                HwndTarget target = source.CompositionTarget;
                // Software rendering is applied to this window alone, not to the whole process.
                target.RenderMode = RenderMode.SoftwareOnly;
            }
        }

        /// <summary>
        /// Handles the FinishEditingEvent event of the ViewModel control.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event.</param>
        private void ViewModel_FinishEditingEvent(object sender, EventArgs e)
        {
            this.Close();
        }

    }
}
