using System;

namespace Valrozo.Infrastructure
{
    /// <summary>
    /// Interface of the generic service for showing a window in relation to a
    /// view model. State can be stored in the service to allow dialog to start
    /// with the same size/position as last time.
    /// </summary>
    public interface IUIVisualizerService
    {
        /// <summary>
        /// Registers a window-type with a given window key. For use with the
        /// Show/ShowDialog methods.
        /// </summary>
        /// <param name="key">Key used in Show/ShowDialog methods to identify
        /// the window type.</param>
        /// <param name="winType">Type of the window to activate when the key is
        /// used.</param>
        void Register(string key, Type winType);

        /// <summary>
        /// Shows a non-modal window identified by the given key. A view model 
        /// may be passed in and will be assigned to the DataContext of the 
        /// dialog.
        /// </summary>
        /// <param name="key">Registered key of a window type.</param>
        /// <param name="state">View model object to be the DataContext, null 
        /// if none</param>
        /// <param name="setOwner">true to set the Owner property of the
        /// underlying window inside of its constructor.  We pass in a value
        /// 'false' in some Silverlight hosted/OOB apps to avoid a crash with
        /// Silverlight 2.</param>
        /// <param name="completedProc">Completed callback to handle the
        /// 'DialogResult'. Note that this delegate will be called for all
        /// window close operations, including pressing OK and Cancel buttons
        /// and the upper-right window manager close button.</param>
        /// <returns>true if window was shown successfully.</returns>
        bool Show(string key, object state, bool setOwner,
            EventHandler<UICompletedEventArgs> completedProc);

        /// <summary>
        /// Shows a modal window identified by the given key. A view model may
        /// be passed in and will be assigned to the DataContext of the dialog.
        /// </summary>
        /// <param name="key">Registered key of a window type.</param>
        /// <param name="state">View model object to be the DataContext.
        /// null if none</param>
        /// <returns>DialogResult from the window, null if none (true, false, or
        /// null).</returns>
        bool? ShowDialog(string key, object state);

        /// <summary>
        /// Unregisters a key/type correlation.
        /// </summary>
        /// <param name="key">Registered key of a window type</param>
        /// <returns>true if key was successfully unregistered</returns>
        bool Unregister(string key);
    }
}
