namespace Valrozo.ecDeclare.Core.Wpf
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Interop;
    using Valrozo.ecDeclare.Infrastructure;
    using Valrozo.ecDeclare.Model;
    using Valrozo.Infrastructure;
    using Valrozo.Infrastructure.UI;

    /// <summary>
    /// Interaction logic for DocumentsManager.xaml.
    /// </summary>
    public partial class DocumentsManager : Window
    {
        /// <summary>
        /// Field with user session.
        /// </summary>
        private readonly IUserSessionBase userSession;

        /// <summary>
        /// Field with view model.
        /// </summary>
        private readonly DocumentsManagerModel viewmodel;

        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentsManager"/> class.
        /// </summary>
        /// <param name="viewModel">The viewmodel.</param>
        /// <param name="userSession">The user session.</param>
        public DocumentsManager(DocumentsManagerModel viewModel, IUserSessionBase userSession)
        {
            if (viewModel == null)
            {
                throw new ArgumentNullException("viewModel", "viewModel is null.");
            }

            if (userSession == null)
            {
                throw new ArgumentNullException("userSession", "userSession is null.");
            }

            this.InitializeComponent();

            // Owned by the main window so it stays above it and closes with it.
            this.Owner = Application.Current.MainWindow;

            this.viewmodel = viewModel;
            // The window closes itself when the view model reports that editing has finished; the
            // view model never holds a reference to the window.
            this.viewmodel.FinishEditingEvent += this.Viewmodel_FinishEditingEvent;

            this.DataContext = this.viewmodel;
            this.userSession = userSession;

            this.Loaded += this.DocumentsManager_Loaded;
        }

        /// <summary>
        /// Gets <see cref="DocumentType"/> property.
        /// </summary>
        public DocumentType DocumentType
        {
            get
            {
                return this.viewmodel.DocumentType;
            }
        }

        /// <summary>
        /// Loads and sets environment like available languages, data, ...
        /// </summary>
        /// <param name="documentType">Type Document.</param>
        public void LoadAndSetEnvironment(DocumentType documentType)
        {
            this.viewmodel.LoadAndSetEnvironment(documentType);
        }

        /// <summary>
        /// Handles the Loaded event of the DocumentsManager control.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void DocumentsManager_Loaded(object sender, RoutedEventArgs e)
        {
            // The handle source exists only once the window is loaded, so the render mode can't be
            // set in the constructor. This switches only this window to software rendering.
            if (this.userSession.UserInfo.ForceSoftwareRendering)
            {
                ////After WIndow creation.
                var source = PresentationSource.FromVisual(this) as HwndSource;
                var target = source.CompositionTarget;
                target.RenderMode = RenderMode.SoftwareOnly;
            }
        }

        /// <summary>
        /// Handles the FinishEditingEvent event of the viewmodel control.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void Viewmodel_FinishEditingEvent(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
