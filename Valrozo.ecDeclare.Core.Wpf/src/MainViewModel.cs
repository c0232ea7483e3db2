using System;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Valrozo.ecDeclare.Core.Wpf.Source.Views.MainView;
using Valrozo.ecDeclare.Infrastructure;
using Valrozo.Infrastructure.UI;
using Valrozo.Infrastructure.UI.Wpf;

namespace Valrozo.ecDeclare.Core.Wpf
{
    /// <summary>
    /// The view model for the main view.
    /// </summary>
    public class MainViewModel: ViewModelBase
    {
        /// <summary>
        /// Kept so the switch to the translation view can announce itself through the Prism event
        /// aggregator.
        /// </summary>
        private IEventAggregator eventAggregator;
        private int navigationSelectedItemIndex;
        private VisibleView visibleView;
        private string visibleViewTitle;

        //*** Konstruktör ***
        /// <summary>
        /// Initializes a new instance of the <see cref="MainViewModel"/> class.
        /// </summary>
        /// <param name="eventAggregator">The PRISM event aggregator.</param>
        /// <param name="userSession">User session object.</param>
        /// <exception cref="ArgumentNullException">eventAggregator or userSession is null.</exception>
        public MainViewModel(IEventAggregator eventAggregator,
                             IUserSession userSession)
        {
            if (eventAggregator == null)
            {
                throw new ArgumentNullException("eventAggregator", "eventAggregator is null.");
            }

            if (userSession == null)
            {
                throw new ArgumentNullException("userSession", "userSession is null.");
            }

            this.eventAggregator = eventAggregator;

            // Starts on the declaration view; the setter only raises change notification when the
            // value differs, so this set is silent unless the field default differs from Declare.
            this.VisibleView = VisibleView.Declare;
            // The session holds a reference to this view model through this handler, and no code
            // here detaches it.
            userSession.CurrentProjectChanged += this.UserSession_CurrentProjectChanged;

            ChangeViewCommand = new DelegateCommand<string>(ChangeViewCommandOnExecute);
        }

        /// <summary>
        /// Gets or sets ChangeViewCommand of the current model.
        /// Change the visible actif view:
        /// Declaration, Translation or Export
        /// </summary>
        public DelegateCommand<string> ChangeViewCommand { get; private set; }

        /// <summary>
        /// Gets or sets NavigationSelectedItemIndex of the current model.
        /// Declare || Translate || Export
        /// </summary>
        public int NavigationSelectedItemIndex
        {
            // Bound to the navigation selector; 0 is the first entry, which the project-change
            // handler returns to.
            get
            {
                return this.navigationSelectedItemIndex;
            }

            set
            {
                // Skips the notification when the index is unchanged, so bindings do not loop
                // between view and view model.
                if (this.navigationSelectedItemIndex != value)
                {
                    this.navigationSelectedItemIndex = value;
                    this.NotifyPropertyChanged("NavigationSelectedItemIndex");
                }
            }
        }

        /// <summary>
        /// Gets or sets VisibleView of the current model.
        /// What visible Tab Declare.Translate,Export gewenns de gesinn
        /// </summary>
        public VisibleView VisibleView
        {
            get
            {
                return this.visibleView;
            }

            // Only the change-view command and the constructor move the visible view; the view
            // cannot set it directly.
            private set
            {
                if (value != this.visibleView)
                {
                    this.visibleView = value;
                    this.NotifyPropertyChanged("VisibleView");
                }
            }
        }

        /// <summary>
        /// Gets or sets VisibleViewTitle of the current model.
        /// the Titel vum actif MainView
        /// </summary>
        public string VisibleViewTitle
        {
            get
            {
                 return this.visibleViewTitle;
            }

            private set
            {
                // Unlike the other setters this always notifies, even when the title is unchanged.
                this.visibleViewTitle = value;
                this.NotifyPropertyChanged("VisibleViewTitle");
            }
        }

        /// <summary>
        /// Handle change project event.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event args.</param>
        public void UserSession_CurrentProjectChanged(object sender, CurrentProjectChangedEventArgs e)
        {
            // Opening or switching a project resets navigation to the first entry.
            this.NavigationSelectedItemIndex = 0;
        }

        ///* Change the actif visible View *
        ///* Declaration, Translation or Export *
        private void ChangeViewCommandOnExecute(string args)
        {
            // The argument is compared as an exact, case-sensitive string against the names sent
            // by the view.
            if (args == "guiSwitchToDeclare")
            {
                //* set the Actuel Visible View to Declaration Mask
                this.VisibleView = VisibleView.Declare;
                // titel a Index setzen, dat een der Combobox gutt favugen kann
                VisibleViewTitle = MainViewModelResource.DeclarationHint;

                return;
            }

            if (args == "guiSwitchToTranslate")
            {
                //* set the Actuel Visible View to Translation Mask
                this.VisibleView = VisibleView.Translate;
                // titel a Index setzen, dat een der Combobox gutt favugen kann
                VisibleViewTitle = MainViewModelResource.TranslationHint;

                // Only the translation switch publishes an event, so listeners can refresh their
                // languages when the tab becomes active.
                this.eventAggregator.GetEvent<TranslationViewActivatedEvent>().Publish(CompositeEventArgs.Empty);

                return;
            }

            if (args == "guiSwitchToExport")
            {
                //* set the Actuel Visible View to Export Mask
                this.VisibleView = VisibleView.Export;
                // titel a Index setzen, dat een der Combobox gutt favugen kann
                VisibleViewTitle = MainViewModelResource.ExportHint;
                return;
            }

            // Any other argument, null included, hides every view and shows "-" as the title.
            this.VisibleView = VisibleView.None;
            VisibleViewTitle = "-";
        }
    }
}
