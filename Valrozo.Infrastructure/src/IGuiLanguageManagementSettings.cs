/*
 * Declares two read-only path strings, one for localization and one for a settings file.
 */
namespace Valrozo.Infrastructure
{
    public interface IGuiLanguageManagementSettings
    {
        string LocalizationPath { get; }

        string SettingsFilePath { get; }
    }
}
