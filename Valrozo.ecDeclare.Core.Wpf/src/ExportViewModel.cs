namespace Valrozo.ecDeclare.Core.Wpf
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using Valrozo.ecDeclare.Infrastructure;
    using Valrozo.ecDeclare.Infrastructure.UI;
    using Valrozo.ecDeclare.Model;
    using Valrozo.Infrastructure;
    using Valrozo.Infrastructure.UI;
    using Valrozo.Infrastructure.UI.Wpf;
    using Microsoft.Practices.Prism.Commands;
    using Microsoft.Practices.Prism.Events;

    /// <summary>
    /// Export view-model.
    /// </summary>
    public class ExportViewModel : ViewModelBase
    {
        /// <summary>
        /// Field <see cref="Declaration"/>.
        /// </summary>
        private Declaration declaration;

        /// <summary>
        /// Field <see cref="IDeclarationRepository"/>.
        /// </summary>
        private IDeclarationRepository declarationRepository;

        /// <summary>
        /// Field <see cref="IEventAggregator"/>.
        /// </summary>
        private IEventAggregator eventAggregator;

        /// <summary>
        /// Field <see cref="LanguagesCollection"/>.
        /// </summary>
        private ReadOnlyCollection<LanguageViewModel> languagesCollection;

        /// <summary>
        /// Field <see cref="ProjectController"/>.
        /// </summary>
        private ProjectController projectController;

        /// <summary>
        /// Field <see cref="IUserSession"/>.
        /// </summary>
        private IUserSession userSession;

        /// <summary>
        /// Initializes a new instance of the <see cref="ExportViewModel" /> class.
        /// </summary>
        /// <param name="userSession">The user session.</param>
        /// <param name="declarationRepository">The declaration repository.</param>
        /// <param name="eventAggregator">The event aggregator.</param>
        /// <param name="projectController">The project controller.</param>
        public ExportViewModel(IUserSession userSession, IDeclarationRepository declarationRepository, IEventAggregator eventAggregator, ProjectController projectController)
        {
            if (userSession == null)
            {
                throw new ArgumentNullException("userSession", "userSession is null.");
            }

            if (declarationRepository == null)
            {
                throw new ArgumentNullException("declarationRepository", "declarationRepository is null.");
            }

            if (eventAggregator == null)
            {
                throw new ArgumentNullException("eventAggregator", "eventAggregator is null.");
            }

            if (projectController == null)
            {
                throw new ArgumentNullException("projectController", "projectController is null.");
            }

            this.userSession = userSession;
            this.userSession.CurrentProjectChanged += this.UserSession_CurrentProjectChanged;

            this.projectController = projectController;

            this.declarationRepository = declarationRepository;
            this.eventAggregator = eventAggregator;

            // The declaration is read before LoadAndSetData, which reads it again; the repository
            // is the source of truth, so every reload replaces this field.
            this.declaration = this.declarationRepository.GetDeclaration();
            this.LoadAndSetData();

            // Raised by this class's own IsShortLanguageList setter as well, so one toggle reloads
            // the list twice: once here and once at the end of the setter.
            this.eventAggregator.GetEvent<ShowCountryLanguageCombinationChangedEvent>().Subscribe(compositeEventArgs => this.LoadAndSetData());

            this.eventAggregator.GetEvent<RegistrationChangedEvent>().Subscribe(compositeEventArgs => this.UpdateExportCommands());

            // PrintCommand has no CanExecute, so raising CanExecuteChanged on it never disables
            // it; only the export command depends on an open project.
            this.PrintCommand = new DelegateCommand<EmptyCommandParameter>(this.PrintCommandOnExecute);
            this.ExportToFileCommand = new DelegateCommand<ExportCommandParameter>(this.ExportToFileCommandOnExecute, this.ExportToFileCommandOnCanExecute);
        }

        /// <summary>
        /// Gets the export to HTML command parameter.
        /// </summary>
        /// <value>
        /// The export to HTML command parameter.
        /// </value>
        public static ExportCommandParameter ExportToHtmlCommandParameter
        {
            get
            {
                return new ExportCommandParameter("html");
            }
        }

        /// <summary>
        /// Gets the export to other command parameter.
        /// </summary>
        /// <value>
        /// The export to other command parameter.
        /// </value>
        public static ExportCommandParameter ExportToOtherCommandParameter
        {
            get
            {
                // "*" is passed through unchanged to the project controller, which decides the
                // format; this class never interprets it.
                return new ExportCommandParameter("*");
            }
        }

        /// <summary>
        /// Gets the export to PDF command parameter.
        /// </summary>
        /// <value>
        /// The export to PDF command parameter.
        /// </value>
        public static ExportCommandParameter ExportToPdfCommandParameter
        {
            get
            {
                return new ExportCommandParameter("pdf");
            }
        }

        /// <summary>
        /// Gets the export to Word command parameter.
        /// </summary>
        /// <value>
        /// The export to Word command parameter.
        /// </value>
        public static ExportCommandParameter ExportToWord2007CommandParameter
        {
            get
            {
                return new ExportCommandParameter("docx");
            }
        }

        /// <summary>
        /// Gets the export to Word command parameter.
        /// </summary>
        /// <value>
        /// The export to Word command parameter.
        /// </value>
        public static ExportCommandParameter ExportToWord972003CommandParameter
        {
            get
            {
                return new ExportCommandParameter("doc");
            }
        }

        /// <summary>
        /// Gets the export to file command.
        /// </summary>
        /// <value>
        /// The export to file command.
        /// </value>
        public DelegateCommand<ExportCommandParameter> ExportToFileCommand { get; private set; }

        /// <summary>
        /// Gets a value indicating whether this instance is short language list.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is short language list; otherwise, <c>false</c>.
        /// </value>
        public bool IsShortLanguageList
        {
            get
            {
                if (this.declaration == null)
                {
                    return false;
                }

                // The grouped-by-country list is driven by the translations option; the export
                // option is kept equal to it by the setter below.
                return this.declaration.TranslationsOptions.ShowCountries;
            }

            set
            {
                if (this.declaration == null)
                {
                    return;
                }

                // Both flags are compared so a mismatch between them is repaired even when the
                // translations flag already equals the new value.
                if (this.declaration.TranslationsOptions.ShowCountries != value || this.declaration.ExportOptions.ShowExportCountries != value)
                {
                    this.declaration.TranslationsOptions.ShowCountries = value;
                    this.declaration.ExportOptions.ShowExportCountries = value;
                    // The event is published before the reload, so other subscribers see the new
                    // flags before this list is rebuilt.
                    this.eventAggregator.GetEvent<ShowCountryLanguageCombinationChangedEvent>().Publish(CompositeEventArgs.Empty);

                    this.NotifyPropertyChanged("IsShortLanguageList");

                    this.LoadAndSetData();
                }
            }
        }

        /// <summary>
        /// Gets or sets the languages collection.
        /// </summary>
        /// <value>
        /// The languages collection.
        /// </value>
        public ReadOnlyCollection<LanguageViewModel> LanguagesCollection
        {
            get
            {
                return this.languagesCollection;
            }

            set
            {
                this.languagesCollection = value;
                this.NotifyPropertyChanged("LanguagesCollection");
            }
        }

        /// <summary>
        /// Gets the print command.
        /// </summary>
        /// <value>
        /// The print command.
        /// </value>
        public DelegateCommand<EmptyCommandParameter> PrintCommand { get; private set; }

        /// <summary>
        /// Creates the language view model.
        /// </summary>
        /// <param name="language">The language.</param>
        /// <param name="country">The country.</param>
        /// <returns>New <see cref="LanguageViewModel"/> instance.</returns>
        private LanguageViewModel CreateLanguageViewModel(Language language, string country)
        {
            // Selection matches on culture name, not reference, so the same language listed under
            // several countries shows as selected under all of them.
            var item = new LanguageViewModel { DisplayName = string.IsNullOrEmpty(country) ? language.Name : string.Format("{0} - {1}", country, language.Name), Language = language, Selected = this.declaration.ExportOptions.ExportLanguages.Any(translation => translation.CultureInfo.Name == language.CultureInfo.Name) };
            // Every item is wired to this handler and never unwired; items from earlier reloads
            // stay subscribed but are no longer shown.
            item.PropertyChanged += this.LanguageItem_PropertyChanged;
            return item;
        }

        /// <summary>
        /// Checks if it execute export to file with given arguments.
        /// </summary>
        /// <param name="args">The arguments.</param>
        /// <returns>
        /// true if it executed command.
        /// </returns>
        private bool ExportToFileCommandOnCanExecute(ExportCommandParameter args)
        {
            // The argument is ignored; all export formats are allowed as soon as any project is
            // open.
            return this.userSession.CurrentProject != null;
        }

        /// <summary>
        /// Handles the export to file command.
        /// </summary>
        /// <param name="args">The arguments.</param>
        private void ExportToFileCommandOnExecute(ExportCommandParameter args)
        {
            // Rechecked here because Execute can be called directly without the binding first
            // consulting CanExecute.
            if (this.ExportToFileCommandOnCanExecute(args))
            {
                this.projectController.ExportToWordProcessorCommand.Execute(args);
            }
        }

        /// <summary>
        /// Handles the PropertyChanged event of the languageItem control.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void LanguageItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Selected")
            {
                var languageViewModel = sender as LanguageViewModel;
                if (languageViewModel != null)
                {
                    // SingleOrDefault throws if the export list holds two entries with the same
                    // culture name, so the list must stay free of duplicates.
                    var language = this.declaration.ExportOptions.ExportLanguages.SingleOrDefault(translation => translation.CultureInfo.Name == languageViewModel.Language.CultureInfo.Name);
                    // The handler toggles rather than reading Selected: absent means add, present
                    // means remove, so it relies on the flag and the list being in step when the
                    // item is created.
                    if (language == null)
                    {
                        this.declaration.ExportOptions.ExportLanguages.Add(languageViewModel.Language);
                    }
                    else
                    {
                        this.declaration.ExportOptions.ExportLanguages.Remove(language);
                    }
                }
            }
        }

        /// <summary>
        /// Loads the languages and sets all necessary data.
        /// </summary>
        private void LoadAndSetData()
        {
            this.declaration = this.declarationRepository.GetDeclaration();

            if (this.declaration == null)
            {
                return;
            }

            var languages = new List<LanguageViewModel>();
            // In country mode a language appears once per country that offers it, with the country
            // name in front, e.g. "Austria - German".
            if (this.IsShortLanguageList)
            {
                foreach (var country in Country.CreateCollection())
                {
                    foreach (var item in country.Languages)
                    {
                        if (item.AvailableForExport)
                        {
                            var languageViewModel = this.CreateLanguageViewModel(item, country.Name);
                            languages.Add(languageViewModel);
                        }
                    }
                }
            }
            else
            {
                // Leaving country mode drops selections whose culture is not in the plain language
                // list, so no hidden, unselectable entries remain in the export.
                this.RemoveCountrySpecificLanguagesFromSelectedLanguages();

                foreach (var item in Language.CreateCollection())
                {
                    if (item.AvailableForExport)
                    {
                        var languageViewModel = this.CreateLanguageViewModel(item, null);
                        languages.Add(languageViewModel);
                    }
                }
            }

            // Sorted by display name, so in country mode the rows group by country first.
            this.LanguagesCollection = new ReadOnlyCollection<LanguageViewModel>(languages.OrderBy(x => x.DisplayName).ToArray());
            this.NotifyPropertyChanged();
        }

        /// <summary>
        /// Print the data using the WordProcessor viewer default template.
        /// </summary>
        /// <param name="args">Some arguments (unused).</param>
        private void PrintCommandOnExecute(EmptyCommandParameter args)
        {
            this.projectController.PrintCommand.Execute(EmptyCommandParameter.Empty);
        }

        /// <summary>
        /// Removes the country specific languages from selected languages.
        /// </summary>
        private void RemoveCountrySpecificLanguagesFromSelectedLanguages()
        {
            if (this.declaration.ExportOptions.ExportLanguages != null)
            {
                // ToArray takes a snapshot so that removing entries does not change the sequence
                // being enumerated; the plain language collection is rebuilt for every selected
                // entry.
                var countrySpecificLanguages = this.declaration.ExportOptions.ExportLanguages.Where(x => !Language.CreateCollection().Any(y => y.CultureInfo.Name == x.CultureInfo.Name)).ToArray();
                Array.ForEach(countrySpecificLanguages, x => this.declaration.ExportOptions.ExportLanguages.Remove(x));
            }
        }

        /// <summary>
        /// Updates the export commands.
        /// </summary>
        private void UpdateExportCommands()
        {
            this.PrintCommand.RaiseCanExecuteChanged();
            this.ExportToFileCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Handles the CurrentProjectChanged event of the userSession control.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">The <see cref="CurrentProjectChangedEventArgs" /> instance containing the event data.</param>
        private void UserSession_CurrentProjectChanged(object sender, CurrentProjectChangedEventArgs e)
        {
            this.LoadAndSetData();
            // Commands are refreshed after the reload so CanExecute reflects the new project.
            this.UpdateExportCommands();
        }
    }
}
