namespace Valrozo.ecDeclare.Infrastructure.UI {
    /// <summary>
    /// The main window as the controllers and the menu manager see it.
    /// </summary>
    public interface IShell {
        /// <summary>
        /// Gets or sets a value indicating whether the main view (the open declaration) is shown.
        /// </summary>
        bool MainViewVisible { get; set; }

        /// <summary>
        /// Gets the bar manager that holds the shell's menus.
        /// </summary>
        object GetBarManager();
    }
}
