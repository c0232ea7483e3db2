namespace Valrozo.LabelGen.Model
{
    /// <summary>
    /// Defines contract for an item in a resource collection.
    /// </summary>
    public interface IResourceItem
    {
        /// <summary>
        /// Gets the item's id.
        /// </summary>
        string Id { get; }
    }
}
