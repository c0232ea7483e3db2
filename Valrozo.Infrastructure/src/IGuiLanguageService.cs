namespace Valrozo.Infrastructure
{
    /// <summary>
    /// The IGuiLanguageService inteface defines a set of methods for 
    /// manage of GUI language.
    /// </summary>
    public interface IGuiLanguageService
    {
        /// <summary>
        /// Initializes gui language.
        /// </summary>
        void InitializeGuiLanguage();

        /// <summary>
        /// Activates GUI language selection window.
        /// </summary>
        void ShowGuiLanguageSelectionWindow();
    }
}
