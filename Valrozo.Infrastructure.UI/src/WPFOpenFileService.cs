namespace Valrozo.Infrastructure.UI
{
    using System;
    using System.Windows;
    using Microsoft.Win32;
    using Wpf;

    /// <summary>
    /// WPF implementation of <see cref="IOpenFileService"/>.
    /// </summary>
    /// <seealso cref="Valrozo.Infrastructure.UI.IOpenFileService" />
    public class WPFOpenFileService : IOpenFileService
    {
        /// <summary>
        /// The configuration
        /// </summary>
        private IOpenAndSaveDialogConfiguration configuration;

        /// <summary>
        /// The open file dialog
        /// </summary>
        private OpenFileDialog openFileDialog;

        /// <summary>
        /// Initializes a new instance of the <see cref="WPFOpenFileService"/> class.
        /// </summary>
        /// <param name="configuration">The configuration.</param>
        public WPFOpenFileService(IOpenAndSaveDialogConfiguration configuration)
        {
            if (configuration == null)
            {
                throw new ArgumentNullException(nameof(configuration), "configuration is null.");
            }

            this.configuration = configuration;
            // A single dialog instance lives as long as the service. FileName, Filter and
            // InitialDirectory therefore carry over between ShowDialog calls unless Configure
            // overwrites them.
            openFileDialog = new OpenFileDialog();
            // With these checks the dialog itself refuses a file or folder that does not exist.
            // AddExtension lets it append an extension to a name typed without one.
            openFileDialog.CheckFileExists = true;
            openFileDialog.CheckPathExists = true;
            openFileDialog.AddExtension = true;
        }

        /// <summary>
        /// Gets or sets a string containing the path and filename of the file that the user selected.
        /// </summary>
        public string FileName
        {
            get
            {
                // After a successful ShowDialog this holds the full path of the chosen file.
                return openFileDialog.FileName;
            }

            set
            {
                openFileDialog.FileName = value;
            }
        }

        /// <summary>
        /// Uses the dialog's "Label|pattern" pair syntax, for example "Images|*.png;*.jpg". A
        /// malformed string makes OpenFileDialog throw ArgumentException.
        /// </summary>
        public string Filter
        {
            get
            {
                return openFileDialog.Filter;
            }

            set
            {
                openFileDialog.Filter = value;
            }
        }

        /// <summary>
        /// Gets or sets directory to show when the dialog box is opened.
        /// </summary>
        public string InitialDirectory
        {
            get
            {
                return openFileDialog.InitialDirectory;
            }

            set
            {
                openFileDialog.InitialDirectory = value;
            }
        }

        /// <summary>
        /// Configures the specified configuration key.
        /// </summary>
        /// <param name="configurationKey">The configuration key.</param>
        /// <exception cref="ArgumentException">
        /// configuration is null or empty
        /// or
        /// unknown configuration key
        /// </exception>
        public void Configure(string configurationKey)
        {
            if (string.IsNullOrEmpty(configurationKey))
            {
                throw new ArgumentException("configuration is null or empty.", nameof(configurationKey));
            }

            // The key is checked for presence before the lookup, so an unknown key fails here with
            // a clear ArgumentException.
            if (!configuration.HasConfigurationWithKey(configurationKey))
            {
                throw new ArgumentException("unknown configuration key.", nameof(configurationKey));
            }

            OpenAndSaveDialogConfigurationEntry openAndSaveDialogConfigurationEntry = configuration.GetConfigurationByKey(configurationKey);
            // All three values are replaced from the entry, so nothing from an earlier
            // configuration or an earlier selection survives.
            Filter = openAndSaveDialogConfigurationEntry.Filter;
            InitialDirectory = openAndSaveDialogConfigurationEntry.InitialDirectory;
            FileName = openAndSaveDialogConfigurationEntry.FileName;
        }

        /// <summary>
        /// Shows the dialog.
        /// </summary>
        /// <returns>Returns the dialog result.</returns>
        public bool? ShowDialog(object owner)
        {
            // A null owner is allowed and shows the dialog without an owner. Any non-Window object
            // is rejected instead of being turned into null by the "as" cast.
            if (owner != null && !(owner is Window))
            {
                throw new ArgumentException("owner is not of type Window", nameof(owner));
            }

            // Returns true when the user picked a file and false on cancel.
            return openFileDialog.ShowDialog(owner as Window);
        }

        /// <summary>
        /// Configures the specified configuration key and shows the dialog.
        /// </summary>
        /// <param name="configurationKey">The configuration key.</param>
        /// <returns>Returns the dialog result.</returns>
        /// <exception cref="ArgumentException">
        /// configuration is null or empty
        /// or
        /// unknown configuration key
        /// </exception>
        public bool? ShowDialog(object owner, string configurationKey)
        {
            // The owner is validated before Configure, so a bad owner leaves the current dialog
            // settings untouched.
            if (owner != null && !(owner is Window))
            {
                throw new ArgumentException("owner is not of type Window", nameof(owner));
            }

            Configure(configurationKey);
            return openFileDialog.ShowDialog(owner as Window);
        }
    }
}
