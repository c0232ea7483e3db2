/*
 * Declares a registry of dialog configuration entries keyed by string. An entry can be registered,
 * unregistered, checked for and fetched by its key.
 */
namespace Valrozo.Infrastructure
{
    public interface IOpenAndSaveDialogConfiguration
    {
        OpenAndSaveDialogConfigurationEntry GetConfigurationByKey(
            string configurationKey);

        bool HasConfigurationWithKey(string configurationKey);

        void Register(string key,
            OpenAndSaveDialogConfigurationEntry configuration);

        bool Unregister(string key);
    }
}
