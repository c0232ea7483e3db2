namespace Valrozo.ecDeclare.Core.Wpf
{
    using System;
    using Valrozo.ecDeclare.Infrastructure;
    using Valrozo.Infrastructure.UI.Wpf;
    using Microsoft.Practices.Prism.Events;

    /// <summary>
    /// Data input view-model.
    /// </summary>
    public class DataInputViewModel : ViewModelBase
    {
        /// <summary>
        /// Field <see cref="IEventAggregator"/>.
        /// </summary>
        private IEventAggregator eventAggregator;

        /// <summary>
        /// Field to remember index of selected navigation tab.
        /// </summary>
        private int navigationSelectedItemIndex;

        /// <summary>
        /// Initializes a new instance of the <see cref="DataInputViewModel"/> class.
        /// </summary>
        /// <param name="eventAggregator">The event aggregator.</param>
        /// <param name="userSession">The user session.</param>
        public DataInputViewModel(IEventAggregator eventAggregator, IUserSession userSession)
        {
            // Unlike the export view model, this one only keeps the aggregator and does not store
            // the session; it just subscribes to project changes.
            if (eventAggregator == null)
            {
                throw new ArgumentNullException("eventAggregator", "eventAggregator is null.");
            }

            if (userSession == null)
            {
                throw new ArgumentNullException("userSession", "userSession is null.");
            }
            
            this.eventAggregator = eventAggregator;
            userSession.CurrentProjectChanged += this.UserSession_CurrentProjectChanged;
        }

        /// <summary>
        /// Gets or sets index of the navigation tab that is selected.
        /// </summary>
        public int SelectedTabIndex
        {
            get
            {
                return this.navigationSelectedItemIndex;
            }

            set
            {
                if (this.navigationSelectedItemIndex != value)
                {
                    this.navigationSelectedItemIndex = value;
                    this.NotifyPropertyChanged("SelectedTabIndex");
                }
            }
        }

        /// <summary>
        /// Resets the selected navigation tab when the current project changes.
        /// </summary>
        /// <param name="sender">The event sender object</param>
        /// <param name="e">The event arguments</param>
        public void UserSession_CurrentProjectChanged(object sender, CurrentProjectChangedEventArgs e)
        {
            // Any project change, including loading the same one, goes back to the first tab; the
            // setter raises a change only when the index actually differs.
            this.SelectedTabIndex = 0;
        }
    }
}
