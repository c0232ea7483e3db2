namespace Valrozo.Infrastructure
{
    /// <summary>
    /// Defines the settings that <see cref="IGuiLanguageManagementService"/> uses to provide its functionality.
    /// </summary>
    public class GuiLanguageManagementSettings : IGuiLanguageManagementSettings
    {
        #region IGuiLanguageManagementSettings Members
        
        /// <summary>
        /// Gets or sets the path to the localization file.
        /// </summary>
        /// <value>The path to the localization file.</value>
        public string LocalizationPath
        {
            // AvailableGuiLanguagesRepository reads this path once, when it is constructed.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the path to the user settings file.
        /// </summary>
        /// <value>The path to the user settings file.</value>
        public string SettingsFilePath
        {
            // This is the path that UserInfo.GetGuiLanguage expects as its argument.
            get; set;
        }

        #endregion
    }
}
