/*
 * Wraps a single WPF SaveFileDialog behind ISaveFileService and prepares it from named entries of
 * an injected configuration. Configure copies an entry's filter, initial directory and file name
 * into the dialog. The keyed ShowDialog runs Configure, shows the dialog, and after a confirmed
 * choice writes the chosen file's folder back to the entry. The same dialog instance serves every
 * call, so values set by one call carry over to the next.
 */
namespace Valrozo.Infrastructure.UI {
    using System;
    using System.IO;
    using Microsoft.Win32;
    using Window = System.Windows.Window;

    public class WPFSaveFileService : ISaveFileService {
        private IOpenAndSaveDialogConfiguration configuration;
        /// <summary>
        /// Created once per service. Configure never sets DefaultExtension or OverwritePrompt, so
        /// they keep whatever a caller assigned earlier.
        /// </summary>
        private SaveFileDialog saveFileDialog = new SaveFileDialog();

        public WPFSaveFileService(IOpenAndSaveDialogConfiguration configuration) {
            if (configuration == null) {
                throw new ArgumentNullException("configuration", "configuration is null.");
            }

            this.configuration = configuration;
        }

        public string DefaultExtension {
            get { return saveFileDialog.DefaultExt; }
            set { saveFileDialog.DefaultExt = value; }
        }

        public string FileName {
            get { return saveFileDialog.FileName; }
            set { saveFileDialog.FileName = value; }
        }

        public string Filter {
            get { return saveFileDialog.Filter; }
            set { saveFileDialog.Filter = value; }
        }

        public string InitialDirectory {
            get { return saveFileDialog.InitialDirectory; }
            set { saveFileDialog.InitialDirectory = value; }
        }

        public bool OverwritePrompt {
            get { return saveFileDialog.OverwritePrompt; }
            set { saveFileDialog.OverwritePrompt = value; }
        }

        public OpenAndSaveDialogConfigurationEntry GetConfiguration(string configurationKey) {
            if (string.IsNullOrEmpty(configurationKey)) {
                throw new ArgumentException("configurationKey is null or empty.", "configurationKey");
            }

            return configuration.GetConfigurationByKey(configurationKey);
        }

        public void Configure(string configurationKey) {
            if (string.IsNullOrEmpty(configurationKey)) {
                throw new ArgumentException("configuration is null or empty.", "configurationKey");
            }

            // Checked here so that an unknown key throws an ArgumentException before any dialog
            // property has been changed.
            if (configuration.HasConfigurationWithKey(configurationKey) == false) {
                throw new ArgumentException("unknown configuration key.", "configurationKey");
            }

            var config = GetConfiguration(configurationKey);

            Filter = config.Filter;
            InitialDirectory = config.InitialDirectory;
            FileName = config.FileName;
        }

        public bool? ShowDialog(object owner) {
            // A null owner passes this check, and the "as" cast below turns it into a null Window;
            // any other non-Window object is rejected.
            if (owner != null && owner is Window == false) {
                throw new ArgumentException("owner is not of type Window", "owner");
            }

            return saveFileDialog.ShowDialog(owner as Window);
        }

        public bool? ShowDialog(object owner, string configurationKey) {
            if (owner != null && owner is Window == false) {
                throw new ArgumentException("owner is not of type Window", "owner");
            }

            // Runs after the owner check, so a wrong owner type leaves the dialog's current
            // settings unchanged.
            this.Configure(configurationKey);
            bool? result = saveFileDialog.ShowDialog(owner as Window);

            // The entry is updated only after a confirmed dialog that has a file name. For
            // example, choosing C:\Data\report.csv sets the entry's InitialDirectory to C:\Data,
            // which a later Configure with this key copies into the dialog if the configuration
            // returns that same entry.
            if (result == true &&
                string.IsNullOrEmpty(this.FileName) == false &&
                configuration.HasConfigurationWithKey(configurationKey) == true) {
                configuration.GetConfigurationByKey(configurationKey).InitialDirectory = new FileInfo(this.FileName).DirectoryName;
            }

            return result;
        }
    }
}
