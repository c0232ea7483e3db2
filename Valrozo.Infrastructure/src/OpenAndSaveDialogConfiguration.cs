namespace Valrozo.Infrastructure
{
    using System;

    /// <summary>
    /// A service that manages configurations for <see cref="IFileOpenAndSaveDialogViewModel"/> instances.
    /// </summary>
    public class OpenAndSaveDialogConfiguration : IOpenAndSaveDialogConfiguration
    {
        /// <summary>
        /// A map of configurations that are indexed by their key.
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<string, OpenAndSaveDialogConfigurationEntry> registeredConfigurations;

        /// <summary>
        /// Initializes a new instance of the <see cref="OpenAndSaveDialogConfiguration"/> class.
        /// </summary>
        public OpenAndSaveDialogConfiguration ()
        {
            // The default comparer makes keys case-sensitive.
            registeredConfigurations = new System.Collections.Generic.Dictionary<string, OpenAndSaveDialogConfigurationEntry> ();
        }

        /// <summary>
        /// Gets a dialog configuration instance.
        /// </summary>
        /// <param name="configurationKey">The configuration key under which the instance is registered.</param>
        /// <exception cref="ArgumentException"><paramref name="configurationKey"/> is null or empty.</exception>
        /// <exception cref="ArgumentException"><paramref name="configurationKey"/> is unknown.</exception>
        public OpenAndSaveDialogConfigurationEntry GetConfigurationByKey (string configurationKey)
        {
            if (string.IsNullOrEmpty (configurationKey))
            {
                throw new ArgumentException ("configuration is null or empty.", "configurationKey");
            }
            // An unknown key throws instead of returning null; use HasConfigurationWithKey to test
            // first.
            if (!registeredConfigurations.ContainsKey (configurationKey))
            {
                throw new ArgumentException ("unknown configuration key.", "configurationKey");
            }
            return registeredConfigurations [configurationKey];
        }

        /// <summary>
        /// Indicates whether the service contains an instance registered under the specified configuration key.
        /// </summary>
        /// <param name="configurationKey">The configuration key under which the instance is registered.</param>
        /// <exception cref="ArgumentException"><paramref name="configurationKey"/> is null or empty.</exception>
        /// <returns>True if configuration exists; otherwise, false.</returns>
        public bool HasConfigurationWithKey (string configurationKey)
        {
            if (string.IsNullOrEmpty (configurationKey))
            {
                throw new ArgumentException ("configuration is null or empty.", "configurationKey");
            }
            return registeredConfigurations.ContainsKey (configurationKey);
        }

        /// <summary>
        /// Registers a reusable dialog configuration instance under the given key.
        /// </summary>
        /// <param name="key">The key under which to register the instance.</param>
        /// <param name="configuration">The dialog configuration instance.</param>
        /// <exception cref="ArgumentNullException"><paramref name="key"/> is null or empty.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="configuration"/> is null.</exception>
        public void Register (string key, OpenAndSaveDialogConfigurationEntry configuration)
        {
            if (string.IsNullOrEmpty (key))
            {
                // An empty key is also reported as ArgumentNullException here, while the lookup
                // methods throw ArgumentException for it.
                throw new ArgumentNullException ("key");
            }
            if (configuration == null)
            {
                throw new ArgumentNullException ("configuration");
            }

            // No need to manually release lock as lock is released on exiting a lock statement
            lock (this.registeredConfigurations)
            {
                // Dictionary.Add throws ArgumentException for a key that is already present, so
                // re-registering needs an Unregister first.
                registeredConfigurations.Add (key, configuration);
            }
        }

        /// <summary>
        /// Unregisters a dialog configuration instance under the given key.
        /// </summary>
        /// <param name="key">The key under which an instance is registered.</param>
        /// <returns>True if the instance has been succesfully unregistered; otherwise, false.</returns>
        public bool Unregister (string key)
        {
            if (string.IsNullOrEmpty (key))
            {
                throw new ArgumentNullException ("key");
            }

            // No need to manually release lock as lock is released on exiting a lock statement
            lock (this.registeredConfigurations)
            {
                // An unknown key returns false rather than throwing.
                return registeredConfigurations.Remove (key);
            }
        }
    }
}
