namespace Valrozo.LabelGen.Model
{
    using System.Collections.ObjectModel;

    /// <summary>
    /// The ResourceCollection interface.
    /// </summary>
    /// <typeparam name="T">
    /// The type of the resource items.
    /// </typeparam>
    public interface IResourceCollection<T> where T : IResourceItem
    {
        /// <summary>
        /// Gets the collection of items.
        /// </summary>
        Collection<T> Items { get; }
    }
}
