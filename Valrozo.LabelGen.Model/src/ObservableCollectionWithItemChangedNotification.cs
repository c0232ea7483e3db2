using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;


namespace Valrozo.LabelGen.Model
{
    /// <summary>
    ///   A collection that notifies observers when the collection has changed or any of the contained items has changed.
    /// </summary>
    /// <typeparam name="T">
    ///   The object type of the collection.
    /// </typeparam>
    public class ObservableCollectionWithItemChangedNotification<T> : ObservableCollection<T>
    {
        #region Constructors

        /// <summary>
        ///   Initializes a new instance of the <see cref="ObservableCollectionWithItemChangedNotification{T}" /> class.
        /// </summary>
        public ObservableCollectionWithItemChangedNotification()
        {
        }

        /// <summary>
        ///   Initializes a new instance of the <see cref="ObservableCollectionWithItemChangedNotification{T}" /> class.
        /// </summary>
        /// <param name="list">
        ///   The list that is the source items of this collection.
        /// </param>
        /// <remarks>
        ///   The elements are copied into this ObservableCollection.
        /// </remarks>
        /// <exception cref="ArgumentNullException">
        ///   list is a null reference (Nothing in Visual Basic).
        /// </exception>
        public ObservableCollectionWithItemChangedNotification(List<T> list)
        {
            if (list == null)
            {
                throw new ArgumentNullException("list", "list is null.");
            }

            // Items go through the new Add one at a time so each one is subscribed. The base
            // copying constructor would not subscribe them.
            list.ForEach(Add);
        }

        /// <summary>
        ///   Initializes a new instance of the <see cref="ObservableCollectionWithItemChangedNotification{T}" /> class.
        /// </summary>
        /// <param name="collection">
        ///   The collection from which the elements are copied.
        /// </param>
        /// <remarks>
        ///   The elements are copied into this ObservableCollection.
        /// </remarks>
        /// <exception cref="ArgumentNullException">
        ///   collection is a null reference (Nothing in Visual Basic).
        /// </exception>
        public ObservableCollectionWithItemChangedNotification(IEnumerable<T> collection)
        {
            if (collection == null)
            {
                throw new ArgumentNullException("collection", "collection is null.");
            }

            // Same as the List overload: each item passes through Add and is subscribed to.
            foreach (T item in collection)
            {
                Add(item);
            }
        }

        #endregion

        #region Events

        /// <summary>
        ///   Occurs when an item in this collection has changed.
        /// </summary>
        public event EventHandler<CollectionItemChangedEventArgs> CollectionItemChanged;

        #endregion

        #region Methods

        /// <summary>
        ///   Adds the specified item to this collection.
        /// </summary>
        /// <param name="item">
        ///   The item to be added.
        /// </param>
        public new void Add(T item)
        {
            // Only this Add subscribes. Being declared with new rather than as an override, it runs
            // only when called through this type; Insert, the indexer and calls through a
            // base-class reference bypass it. Every removal unsubscribes, in RemoveItem,
            // SetItem and ClearItems.
            // Adding the same item twice subscribes twice, so each change raises
            // CollectionItemChanged twice.
            if (item is INotifyPropertyChanged)
            {
                (item as INotifyPropertyChanged).PropertyChanged += OnItemPropertyChanged;
            }

            base.Add(item);
        }

        protected override void RemoveItem(int index)
        {
            // Remove, RemoveAt and calls through a base-class reference all pass through here. For
            // a duplicated item, one subscription and one occurrence are removed together, so the
            // remaining copy stays subscribed once.
            Unsubscribe(this[index]);
            base.RemoveItem(index);
        }

        protected override void SetItem(int index, T item)
        {
            Unsubscribe(this[index]);
            base.SetItem(index, item);
        }

        protected override void ClearItems()
        {
            foreach (T item in this)
            {
                Unsubscribe(item);
            }

            base.ClearItems();
        }

        private void Unsubscribe(T item)
        {
            if (item is INotifyPropertyChanged)
            {
                (item as INotifyPropertyChanged).PropertyChanged -= OnItemPropertyChanged;
            }
        }

        /// <summary>
        ///   Raises the CollectionItemChanged event.
        /// </summary>
        /// <param name="e">
        ///   A CollectionItemChangedEventArgs that contains the event data.
        /// </param>
        protected virtual void RaiseCollectionItemChangedEvent(CollectionItemChangedEventArgs e)
        {
            // The handler is copied first so that an unsubscription between the null check and the
            // call cannot cause a null invocation.
            EventHandler<CollectionItemChangedEventArgs> handler = CollectionItemChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        private void OnItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The event is raised on whichever thread the item raises PropertyChanged.
            RaiseCollectionItemChangedEvent(new CollectionItemChangedEventArgs(sender, e.PropertyName));
        }

        #endregion
    }
}
