using System.Collections.Generic;


namespace Valrozo.Infrastructure
{
    /// <summary>
    /// The IRecentUsedFilesRepository interface defines the operations which
    /// pertain to displaying and saving a list of recent used files.
    /// </summary>
    public interface IRecentUsedFilesRepository
    {
        /// <summary>
        /// Gets the list of recently used file items.
        /// </summary>
        /// <returns>The list of recently used file items.</returns>
        IEnumerable<RecentUsedFileItem> GetRecentUsedFileItems();

        /// <summary>
        /// Saves the file items to storage.
        /// </summary>
        /// <param name="items">An IEnumerable of the file items to be saved to
        /// storage.</param>
        void SaveRecentUsedFileItems(IEnumerable<RecentUsedFileItem> items);
    }
}
