using System;
using System.Collections.Generic;
using Microsoft.Practices.Prism.Commands;
using Valrozo.LabelGen.Model;
using System.Collections.ObjectModel;

namespace Valrozo.LabelGen.Presentation
{
    /// <summary>
    /// <see cref="EditViewModelBase"/> class serves as a base for view models for EditViews.
    /// It contains logic for cancel saving changes and saving changes.
    /// </summary>
    public abstract class EditViewModelBase : NotifyChangedBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EditViewModelBase"/> class.
        /// </summary>
        protected EditViewModelBase()
        {
            // Cancel only signals closing; undoing edits is left to whoever handles ReadyToClose,
            // for example by calling UndoChanges.
            this.CancelAndClose = new DelegateCommand<object>(
                delegate(object dummyObject)
                {
                    this.OnReadyToCloseRaised(EventArgs.Empty);
                });

            this.SaveAndClose = new DelegateCommand<object>(
                delegate(object dummyObject)
                {
                    this.SaveChangesAndClose();
                });
        }

        /// <summary>
        /// Event that is raised when a EditView can be closed.
        /// </summary>
        public event EventHandler<EventArgs> ReadyToClose;

        /// <summary>
        /// Gets the cancel and close.
        /// </summary>
        public DelegateCommand<object> CancelAndClose { get; private set; }

        /// <summary>
        /// Gets the save and close.
        /// </summary>
        public DelegateCommand<object> SaveAndClose { get; private set; }

        /// <summary>
        /// Clears the bindings.
        /// </summary>
        public void Clear()
        {
            this.ClearBindings();
        }

        /// <summary>
        /// Sets the edited object.
        /// </summary>
        /// <param name="labelPanel">The label panel.</param>
        /// <param name="labelPartData">The label part data.</param>
        /// <param name="viewClient">The view client.</param>
        public virtual void SetEditedObject(SafetyLabelData labelPanel, ILabelPartData labelPartData, ViewClient viewClient)
        {
            // A backup is taken every time an object is set for editing, so a later RestoreBackup
            // goes back to the state at that moment; labelPanel is not used here.
            this.CreateBackup(labelPartData, viewClient);
        }

        /// <summary>
        /// Undoes the changes.
        /// </summary>
        public void UndoChanges()
        {
            this.RestoreBackup();
        }

        /// <summary>
        /// Creates the read only collection from I enumerable.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="enumerable">The enumerable.</param>
        /// <returns></returns>
        protected static ReadOnlyCollection<T> CreateReadOnlyCollectionFromIEnumerable<T>(
            IEnumerable<T> enumerable)
        {
            // The items are copied into a new list, so later changes to the source sequence do not
            // appear in the returned collection.
            return CreateReadOnlyCollectionFromList<T>(new List<T>(enumerable));
        }

        /// <summary>
        /// Creates the read only collection from items.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="items">The items.</param>
        /// <returns></returns>
        protected static ReadOnlyCollection<T> CreateReadOnlyCollectionFromItems<T>(
            params T[] items)
        {
            return CreateReadOnlyCollectionFromIEnumerable<T>(items);
        }

        /// <summary>
        /// Creates the read only collection from list.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list">The list.</param>
        /// <returns></returns>
        protected static ReadOnlyCollection<T> CreateReadOnlyCollectionFromList<T>(IList<T> list)
        {
            // The list is wrapped, not copied: the collection reflects later changes to the list
            // passed in.
            return new ReadOnlyCollection<T>(list);
        }

        /// <summary>
        /// Clears the bindings.
        /// </summary>
        protected abstract void ClearBindings();

        /// <summary>
        /// Creates the backup.
        /// </summary>
        /// <param name="labelPartData">The label part data.</param>
        /// <param name="viewClient">The view client.</param>
        protected virtual void CreateBackup(ILabelPartData labelPartData, ViewClient viewClient)
        { 
        }

        /// <summary>
        /// Called when [ready to close raised].
        /// </summary>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected virtual void OnReadyToCloseRaised(EventArgs e)
        {
            // The handler is copied to a local first, so a subscriber removed on another thread
            // between the null check and the call cannot cause a null reference.
            EventHandler<EventArgs> handler = this.ReadyToClose;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Restores the backup.
        /// </summary>
        protected virtual void RestoreBackup()
        {
        }

        /// <summary>
        /// Saves the changes.
        /// </summary>
        protected virtual void SaveChanges()
        {
        }

        /// <summary>
        /// Saves the changes and close.
        /// </summary>
        private void SaveChangesAndClose()
        {
            // The changes are saved before ReadyToClose is raised, so listeners that close the
            // view see the saved state; if SaveChanges throws, the event is never raised.
            this.SaveChanges();
            this.OnReadyToCloseRaised(EventArgs.Empty);
        }
    }
}
