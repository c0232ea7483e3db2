using System;

namespace Valrozo.LabelGen.Model
{
    /// <summary>
    ///   Provides data for the event that is raised after an item in a collection has changed.
    /// </summary>
    public class CollectionItemChangedEventArgs : EventArgs
    {
        /// <summary>
        ///   Initializes a new instance of the <see cref="CollectionItemChangedEventArgs" /> class.
        /// </summary>
        /// <param name="item"> The item that has changed.</param>
        /// <param name="property"> The property of the item that has changed.</param>
        public CollectionItemChangedEventArgs(object item, string property)
        {
            // Item is the sender of the item's PropertyChanged event. Property may be null or
            // empty when the item reports that all of its properties changed.
            Item = item;
            Property = property;
        }

        /// <summary>
        ///   Gets the item that has changed.
        /// </summary>
        public object Item { get; private set; }

        /// <summary>
        ///   Gets the property of the item that has changed.
        /// </summary>
        public string Property { get; private set; }
    }
}
