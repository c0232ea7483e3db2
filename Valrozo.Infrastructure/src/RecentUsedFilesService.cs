using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Valrozo.Infrastructure
{
    /// <summary>
    /// The RecentUsedFilesService class is responsible for creation of recent
    /// used files list.
    /// </summary>
    public class RecentUsedFilesService : INotifyPropertyChanged
    {
        #region Private fields

        /// <summary>
        /// Not validated; zero empties the list on every add, and a negative value makes List
        /// construction throw.
        /// </summary>
        private int maximumItems;
        private List<RecentUsedFileItem> recentUsedFiles;
        private IRecentUsedFilesRepository repository;

        #endregion Private fields


        #region Public events

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
      
        #endregion Public events


        #region Constructors

        /// <summary>
        /// Initializes a new instance of RecentUsedFilesService class.
        /// </summary>
        /// <param name="repository">An IRecentUsedFilesRepository of repository
        /// for recent used file list.</param>
        /// <param name="maximumItems">The number of files to be displayed in the
        /// list.</param>
        public RecentUsedFilesService(IRecentUsedFilesRepository repository,
            int maximumItems)
        {
            if (repository == null)
            {
                throw new System.ArgumentNullException("repository",
                    "repository is null.");
            }

            this.repository = repository;
            this.maximumItems = maximumItems;
        }

        #endregion Constructors


        #region Public properties

        /// <summary>
        /// Gets the number of items are to be displayed.
        /// </summary>
        /// <value>The number of file items that are to be displayed.</value>
        public int MaximumItems
        {
            get { return this.maximumItems; }
        }

        /// <summary>
        /// Gets recently used file list.
        /// </summary>
        /// <value>The recently used file list.</value>
        public IEnumerable<RecentUsedFileItem> RecentUsedFiles
        {
            get
            {
                // The list is loaded lazily from the repository on first read, not in the
                // constructor.
                this.CreateRecentUsedItemsListIfNecessary();

                return this.recentUsedFiles;
            }
        }

        #endregion Public properties


        #region Public methods

        /// <summary>
        /// Add item to recent used items list.
        /// </summary>
        /// <param name="path">file path.</param>
        public void AddItem(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                throw new System.ArgumentException("path is null or empty.",
                    "path");
            }

            this.CreateRecentUsedItemsListIfNecessary();

            // SingleOrDefault assumes no duplicate paths; the add below keeps that true because
            // any old entry is removed first.
            var item = this.recentUsedFiles.SingleOrDefault(
                x => x.FilePath == path);

            if (item != null)
            {
                this.recentUsedFiles.Remove(item);
            }

            // Newest first: re-adding an existing path moves it to the top with a new Id.
            this.recentUsedFiles.Insert(0, new RecentUsedFileItem(path));

            // Trim after insert so the oldest entry drops off, e.g. with maximum 5 and five items,
            // the sixth add removes the last.
            this.TrimRecentUsedFiles();

            this.OnPropertyChanged(new PropertyChangedEventArgs(
                "RecentUsedFiles"));

            // Every change is saved at once; listeners are told before the save runs.
            this.repository.SaveRecentUsedFileItems(this.recentUsedFiles);
        }

        /// <summary>
        /// Clears recently used file list.
        /// </summary>
        public void Clear()
        {
            // A new list replaces the old one, so enumerators held by listeners keep the old
            // contents.
            this.recentUsedFiles = new List<RecentUsedFileItem>();

            this.OnPropertyChanged(new PropertyChangedEventArgs(
                "RecentUsedFiles"));

            this.repository.SaveRecentUsedFileItems(this.recentUsedFiles);
        }

        #endregion Public methods


        #region INotifyPropertyChanged Members

        /// <summary>
        /// Raises the PropertyChanged event.
        /// </summary>
        /// <param name="args">Event argument.</param>
        protected void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            var handler = this.PropertyChanged;
            if (handler != null)
            {
                this.PropertyChanged(this, args);
            }
        }

        #endregion INotifyPropertyChanged Members


        #region Private methods

        private void CreateRecentUsedItemsListIfNecessary()
        {
            if (this.recentUsedFiles == null)
            {
                // Loading stops at maximumItems, so a longer stored list is cut to the newest
                // entries.
                this.recentUsedFiles = new List<RecentUsedFileItem>(
                    this.maximumItems);

                // Add items to the list.
                foreach (var item in this.repository.GetRecentUsedFileItems())
                {
                    this.recentUsedFiles.Add(item);

                    // The item is added before the count check, so with maximumItems zero one item
                    // still loads until the next trim.
                    if(this.recentUsedFiles.Count >= this.maximumItems)
                    { break; }
                }
            }
        }

        private void TrimRecentUsedFiles()
        {
            if (this.recentUsedFiles == null) { return; }

            // Zero is handled apart because RemoveRange with the general formula would also work,
            // but clearing states the intent plainly.
            if (this.MaximumItems == 0)
            {
                this.recentUsedFiles.Clear();
                return;
            }

            // Only items past index MaximumItems are removed, keeping the first, newest ones.
            int itemsOutOfRange = this.recentUsedFiles.Count - this.MaximumItems;
            if (itemsOutOfRange > 0)
            {
                this.recentUsedFiles.RemoveRange(this.MaximumItems,
                    itemsOutOfRange);
            }
        }
        #endregion Private methods
    }
}
