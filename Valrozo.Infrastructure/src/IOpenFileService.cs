namespace Valrozo.Infrastructure
{
    /// <summary>
    /// The IOpenFileService interface defines, an open file dialog.
    /// </summary>
    public interface IOpenFileService
    {
        #region Public properties

        /// <summary>
        /// After a successful ShowDialog this holds the chosen path.
        /// </summary>
        string FileName { get; set; }

        /// <summary>
        /// Gets or sets the file dialog box filter.
        /// </summary>
        string Filter { get; set; }

        /// <summary>
        /// Gets or sets the initial directory that is displayed by file dialog 
        /// box.
        /// </summary>
        string InitialDirectory { get; set; }

        #endregion Public properties


        #region Public methods

        /// <summary>
        /// Displays file dialog box with the default configuration.
        /// </summary>
        /// <param name="owner">The owner of the modal window.</param>
        bool? ShowDialog(object owner);

        /// <summary>
        /// Displays file dialog box with the specified configuration.
        /// </summary>
        /// <param name="owner">The owner of the modal window.</param>
        /// <param name="configurationKey">The key of the configuration that is
        /// to be used.</param>
        bool? ShowDialog(object owner, string configurationKey);

        #endregion Public methods
    }
}
