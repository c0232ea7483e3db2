namespace Valrozo.Infrastructure.UI.Wpf
{
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Resources;
    using System.Reflection;

    using Microsoft.Practices.Prism.Commands;
    using Microsoft.Practices.Prism.Events;

    /// <summary>
    /// A View Model for <see cref="GuiLanguageSelectionWindow"/>
    /// </summary>
    public class GuiLanguageSelectionWindowViewModel
    {
        /// <summary>
        /// Language code read from the user session when the list is loaded; OK compares against it
        /// to decide whether anything changed.
        /// </summary>
        private String currentLanguage;
        private IEventAggregator eventAggregator;
        private ObservableCollection<GuiLanguageOption> languagesCollection;
        private IMessageBoxService messageBoxService;
        private IAvailableGuiLanguagesRepository repository;
        private IGuiLanguageManagementSettings settings;
        private IUserSessionBase userSession;

        /// <summary>
        /// Raised by both OK and Cancel so the owning window can close; it carries no result.
        /// </summary>
        public event EventHandler<EventArgs> FinishEditingEvent;

        /// <summary>
        /// Initializes a new instance of the <see cref="GuiLanguageSelectionWindowViewModel" /> class.
        /// </summary>
        /// <param name="repository">The repository.</param>
        /// <param name="userSession">The user session.</param>
        /// <param name="eventAggregator">The event aggregator.</param>
        /// <param name="settings">The settings.</param>
        /// <param name="messageBoxService">The message box service.</param>
        public GuiLanguageSelectionWindowViewModel(
            IAvailableGuiLanguagesRepository repository,
            IUserSessionBase userSession,
            IEventAggregator eventAggregator,
            IGuiLanguageManagementSettings settings,
            IMessageBoxService messageBoxService)
        {
            // All five dependencies are required; a null one fails at construction rather than on
            // first use.
            if (repository == null)
            {
                throw new ArgumentNullException("repository", "repository is null.");
            }

            if (userSession == null)
            {
                throw new ArgumentNullException("userSession", "userSession is null.");
            }

            if (eventAggregator == null)
            {
                throw new ArgumentNullException("eventAggregator", "eventAggregator is null.");
            }

            if (settings == null)
            {
                throw new ArgumentNullException("settings", "settings is null.");
            }

            if (messageBoxService == null)
            {
                throw new ArgumentNullException("messageBoxService", "messageBoxService is null.");
            }

            this.repository = repository;
            this.userSession = userSession;
            this.eventAggregator = eventAggregator;
            this.settings = settings;
            this.messageBoxService = messageBoxService;
            this.OKCommand = new DelegateCommand<EmptyCommandParameter>(this.OKCommandOnExecute);
            this.CancelCommand = new DelegateCommand<EmptyCommandParameter>(this.CancelCommandOnExecute);
        }

        /// <summary>
        /// Gets the cancel command.
        /// </summary>
        /// <value>
        /// The cancel command.
        /// </value>
        public DelegateCommand<EmptyCommandParameter> CancelCommand { get; private set; }

        /// <summary>
        /// Gets the languages collection.
        /// </summary>
        /// <value>
        /// The languages collection.
        /// </value>
        public ObservableCollection<GuiLanguageOption> LanguagesCollection
        {
            // The first read loads the repository list and the selected item, so SelectedLanguage
            // stays null until a binding or caller reads this property.
            get
            {
                // Lazy initialization
                if (this.languagesCollection == null)
                {
                    this.LoadAndSetData();
                }

                return this.languagesCollection;
            }

            private set
            {
                this.languagesCollection = value;
            }
        }

        /// <summary>
        /// Gets the OK command.
        /// </summary>
        /// <value>
        /// The OK command.
        /// </value>
        public DelegateCommand<EmptyCommandParameter> OKCommand { get; private set; }

        /// <summary>
        /// Gets or sets the selected language.
        /// </summary>
        /// <value>
        /// The selected language.
        /// </value>
        public GuiLanguageOption SelectedLanguage { get; set; }

        protected virtual void OnFinishEditingEvent(EventArgs e)
        {
            EventHandler<EventArgs> handler = this.FinishEditingEvent;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Stores the code in the user info, saves it to the settings file and tells the user to
        /// restart. The new language is not applied to the running interface.
        /// </summary>
        private void SetLanguage(string twoLetterISOLanguageName)
        {
            // The restart text comes from the window's own resource set, looked up by its full
            // manifest name in this assembly.
            ResourceManager resourceManager = new ResourceManager("Valrozo.Infrastructure.UI.Wpf.Source.Services.GuiLanguageManagement.GuiLanguageSelectionWindow", Assembly.GetExecutingAssembly());

            // A null or empty code changes nothing and shows no message.
            if (!string.IsNullOrEmpty(twoLetterISOLanguageName))
            {
                this.userSession.UserInfo.GuiLanguage = twoLetterISOLanguageName;
                this.userSession.UserInfo.Save(this.settings.SettingsFilePath);

                this.messageBoxService.ShowInformation(resourceManager.GetString("RestartApplication"));
            }
        }

        /// <summary>
        /// Runs when cancel button is clicked.
        /// </summary>
        /// <param name="obj">The obj.</param>
        private void CancelCommandOnExecute(EmptyCommandParameter obj)
        {
            this.OnFinishEditingEvent(EventArgs.Empty);
        }

        /// <summary>
        /// Loads all the data
        /// </summary>
        private void LoadAndSetData()
        {
            // Load the list with all possible values
            this.LanguagesCollection = new ObservableCollection<GuiLanguageOption>(this.repository.GetLanguages());

            // Kept so OKCommandOnExecute can tell whether the choice differs from the saved
            // language.
            this.currentLanguage = this.userSession.UserInfo.GuiLanguage;

            // Get the selected value
            this.SelectedLanguage = this.LanguagesCollection.FirstOrDefault(language => language.TwoLetterISOLanguageName == this.currentLanguage);
        }

        /// <summary>
        /// Runs when OK button is clicked.
        /// </summary>
        /// <param name="args">The args.</param>
        private void OKCommandOnExecute(EmptyCommandParameter args)
        {
            // The close request is raised before the change is saved, so the window may already be
            // closing while the restart message is shown.
            this.OnFinishEditingEvent(EventArgs.Empty);

            if (this.SelectedLanguage != null)
            {
                string twoLetterISOLanguageName = this.SelectedLanguage.TwoLetterISOLanguageName;

                // Choosing the language already in use skips saving, the restart message and the
                // change event.
                if (this.currentLanguage != twoLetterISOLanguageName)
                {
                    this.SetLanguage(twoLetterISOLanguageName);
                    // Subscribers receive the previous code and the new one. currentLanguage is
                    // not updated here, so it still holds the previous code.
                    this.eventAggregator.GetEvent<GuiLanguageChangedEvent>().Publish(new GuiLanguageChangedEventArgs(this.currentLanguage, twoLetterISOLanguageName));
                }
            }
        }
    }
}
