using System;
using System.Globalization;
using System.Threading;
using Infralution.Localization.Wpf;
namespace Valrozo.Infrastructure
{
    /// <summary>
    /// Service responsible for handling localization.
    /// </summary>
    public class GuiLanguageService : IGuiLanguageService
    {
        private readonly IServiceProvider serviceProvider;
        private readonly IUserSessionBase userSession;

        /// <summary>
        /// Initializes a new instance of the <see cref="GuiLanguageService"/> class.
        /// </summary>
        /// <param name="serviceProvider">The service provider.</param>
        /// <param name="userSession">The user session.</param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="serviceProvider"/> is <see langword="null"/>.
        /// -or-
        /// <paramref name="userSession"/> is <see langword="null"/>.
        /// </exception>
        public GuiLanguageService(
            IServiceProvider serviceProvider, 
            IUserSessionBase userSession)
        {
            if (serviceProvider == null)
            {
                throw new ArgumentNullException("serviceProvider", "serviceProvider is null.");
            }

            if (userSession == null)
            {
                throw new ArgumentNullException("userSession", "userSession is null.");
            }

            this.serviceProvider = serviceProvider;
            this.userSession = userSession;
        }

        #region IGuiLanguageService Members

        /// <summary>
        /// Initializes the lexicon GUI language based on the user settings.
        /// </summary>
        /// <exception cref="InvalidOperationException">Invalid language selected.</exception>
        public void InitializeGuiLanguage()
        {
            // The stored language code, read from the user settings when the session was created.
            string selectedGuiLanguage = this.userSession.UserInfo.GuiLanguage;

            if (!string.IsNullOrEmpty(selectedGuiLanguage))
            {
                // An unknown culture name throws CultureNotFoundException here.
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(selectedGuiLanguage);
            }

            // The localization manager follows the UI culture set just above.
            CultureManager.UICulture = Thread.CurrentThread.CurrentUICulture;
        }

        /// <summary>
        /// Shows the lexicon GUI language selection window.
        /// </summary>
        public void ShowGuiLanguageSelectionWindow()
        {
            // An unregistered window gives null from GetService and a wrong type gives null from
            // the cast; either way nothing is shown and no error is raised.
            IGuiLanguageSelectionWindow window =
                this.serviceProvider.GetService(
                    typeof(IGuiLanguageSelectionWindow)) as 
                    IGuiLanguageSelectionWindow;

            if (window != null)
            {
                window.ShowDialog();
            }
        }

        #endregion
    }
}
