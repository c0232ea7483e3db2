namespace Valrozo.Infrastructure
{
    /// <summary>
    /// Represents an <see cref="IOpenAndSaveDialog" /> service configuration entry.
    /// </summary>
    public class OpenAndSaveDialogConfigurationEntry
    {
        #region Constructors and Destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="OpenAndSaveDialogConfigurationEntry" /> class.
        /// </summary>
        /// <param name="filter">The filter.</param>
        /// <param name="initialDirectory">The initial directory.</param>
        public OpenAndSaveDialogConfigurationEntry(string filter, string initialDirectory)
            : this(string.Empty, filter, initialDirectory)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OpenAndSaveDialogConfigurationEntry" /> class.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="filter">The filter.</param>
        /// <param name="initialDirectory">The initial directory.</param>
        public OpenAndSaveDialogConfigurationEntry(string fileName, string filter, string initialDirectory)
        {
            // The two-argument constructor passes string.Empty here, so FileName is empty rather
            // than null in that case.
            this.FileName = fileName;
            this.Filter = filter;
            this.InitialDirectory = initialDirectory;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the name of the file.
        /// </summary>
        public string FileName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the filter.
        /// </summary>
        public string Filter
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the initial directory.
        /// </summary>
        public string InitialDirectory
        {
            get;
            set;
        }

        #endregion
    }
}
