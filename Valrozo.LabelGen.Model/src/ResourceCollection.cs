namespace Valrozo.LabelGen.Model
{
  using System.Collections.ObjectModel;
  using System.Windows.Markup;

  /// <summary>
  /// A collection container class for managing multiple resource items of a specific type.
  /// </summary>
  /// <typeparam name="T">Type of resource items in the collection.</typeparam>
  [ContentProperty("Items")]
  public class ResourceCollection<T> : IResourceCollection<T> where T : IResourceItem
  {
    /// <summary>
    /// The items of the collection.
    /// </summary>
    private Collection<T> items;

    /// <summary>
    /// Initializes a new instance of the <see cref="ResourceCollection&lt;T&gt;"/> class.
    /// </summary>
    public ResourceCollection()
    {
      // The collection is created once here. Items has no setter, so XAML content and callers all
      // fill this same instance.
      this.items = new Collection<T>();
    }

    /// <summary>
    /// Gets the items of the collection.
    /// </summary>
    public Collection<T> Items
    {
      get
      {
        return this.items;
      }
    }
  }
}
