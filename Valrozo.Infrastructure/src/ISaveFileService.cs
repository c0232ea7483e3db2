namespace Valrozo.Infrastructure
{
    /// <summary>
    /// The ISaveFileService interface defines, a save file dialog.
    /// </summary>
    public interface ISaveFileService
    {
        #region Public properties

        /// <summary>
        /// Gets or sets the default file name extension.
        /// </summary>
        string DefaultExtension { get; set; }

        /// <summary>
        /// After a successful ShowDialog this holds the chosen path.
        /// </summary>
        string FileName { get; set; }

        /// <summary>
        /// Gets or sets the file dialog box filter.
        /// </summary>
        string Filter { get; set; }

        /// <summary>
        /// Gets or sets whether the dialog asks before overwriting an existing file.
        /// </summary>
        bool OverwritePrompt { get; set; }

        #endregion Public properties


        #region Public methods

        /// <summary>
        /// Gets the configuration with the specified key.
        /// </summary>
        /// <param name="configurationKey">The key of the configuration.</param>
        OpenAndSaveDialogConfigurationEntry GetConfiguration(string configurationKey);

        /// <summary>
        /// Applies the configuration with the specified key.
        /// </summary>
        /// <param name="configurationKey">The key of the configuration.</param>
        void Configure(string configurationKey);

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
