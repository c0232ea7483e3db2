/*
 * Lets the user choose which languages a declaration is translated into, writing the choices
 * straight into the declaration's TranslationsOptions.Languages. LoadAndSetData builds a sorted
 * list of LanguageViewModel items. Depending on ShowCountries, it holds either one item per
 * exportable language or one per exportable country-and-language pair. Toggling an item's Selected
 * adds or removes its language through a PropertyChanged handler. Changing the list mode publishes
 * a Prism event that this class also listens to, and the OK command signals the end of editing and
 * announces that the translatable languages changed.
 */
namespace Valrozo.ecDeclare.Core.Wpf
{
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;

    using Valrozo.ecDeclare.Infrastructure;
    using Valrozo.ecDeclare.Model;
    using Valrozo.Infrastructure;
    using Valrozo.Infrastructure.UI;
    using Valrozo.Infrastructure.UI.Wpf;

    using Microsoft.Practices.Prism.Commands;
    using Microsoft.Practices.Prism.Events;
    using Unity;
    using Unity.Injection;
    using Unity.Lifetime;
    using Unity.Resolution;

    public class TranslationsManagerViewModel : ViewModelBase
    {
        private Declaration declaration;

        private IDeclarationRepository declarationRepository;

        private IEventAggregator eventAggregator;

        private ReadOnlyCollection<LanguageViewModel> languagesCollection;

        public TranslationsManagerViewModel(IDeclarationRepository declarationRepository, IEventAggregator eventAggregator)
        {
            if (declarationRepository == null)
            {
                throw new ArgumentNullException("declarationRepository", "declarationRepository is null.");
            }

            if (eventAggregator == null)
            {
                throw new ArgumentNullException("eventAggregator", "eventAggregator is null.");
            }

            this.declarationRepository = declarationRepository;
            this.eventAggregator = eventAggregator;
            this.LoadAndSetData();

            // Reloads whenever any publisher, including this class's own IsShortLanguageList
            // setter, reports that the country/language display mode changed.
            this.eventAggregator.GetEvent<ShowCountryLanguageCombinationChangedEvent>()
                .Subscribe(args => this.LoadAndSetData());

            this.OKCommand = new DelegateCommand<EmptyCommandParameter>(this.OKCommandOnExecute);
        }

        public event EventHandler<EventArgs> FinishEditingEvent;

        public bool IsShortLanguageList
        {
            get
            {
                if (this.declaration == null)
                {
                    return false;
                }

                // The property is just the declaration's ShowCountries flag. When true, the list
                // is built per country and language.
                return this.declaration.TranslationsOptions.ShowCountries;
            }

            set
            {
                if (this.declaration == null)
                {
                    return;
                }

                // Writes when either flag differs, so the two flags are kept equal. For example,
                // if ShowCountries is true and ShowExportCountries is false, setting true still
                // rewrites both and publishes the event.
                if (this.declaration.TranslationsOptions.ShowCountries != value
                    || this.declaration.ExportOptions.ShowExportCountries != value)
                {
                    this.declaration.TranslationsOptions.ShowCountries = value;
                    this.declaration.ExportOptions.ShowExportCountries = value;

                    // Tells other views about the mode change. Because this class subscribes to
                    // the same event, its own reload can run here as well as on the explicit call
                    // below.
                    this.eventAggregator.GetEvent<ShowCountryLanguageCombinationChangedEvent>()
                        .Publish(CompositeEventArgs.Empty);

                    this.NotifyPropertyChanged("IsShortLanguageList");
                    this.LoadAndSetData();
                }
            }
        }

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

        public DelegateCommand<EmptyCommandParameter> OKCommand { get; private set; }

        protected virtual void OnFinishEditingEvent(EventArgs e)
        {
            // Copies the delegate to a local, so a handler removed on another thread between the
            // check and the call cannot cause a null invocation.
            EventHandler<EventArgs> handler = this.FinishEditingEvent;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        private LanguageViewModel CreateLanguageViewModel(Language language, string country)
        {
            var languageItem = new LanguageViewModel
                {
                    DisplayName = string.IsNullOrEmpty(country)
                                      ? language.Name
                                      : string.Format("{0} - {1}", country, language.Name),
                    Language = language,
                    Selected =
                        this.declaration.TranslationsOptions.Languages.Any(
                            translation => translation.CultureInfo.Name == language.CultureInfo.Name)
                };

            languageItem.PropertyChanged += this.LanguageItem_PropertyChanged;

            return languageItem;
        }

        private void LanguageItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Selected")
            {
                LanguageViewModel languageItem = sender as LanguageViewModel;
                if (languageItem != null)
                {
                    // Matches by CultureInfo.Name, the same key that CreateLanguageViewModel uses
                    // to decide the initial Selected state.
                    var language =
                        this.declaration.TranslationsOptions.Languages.SingleOrDefault(
                            translation => translation.CultureInfo.Name == languageItem.Language.CultureInfo.Name);

                    // Works as a toggle based on what the declaration already holds, not on the
                    // new Selected value. A missing language is added and a present one is
                    // removed.
                    if (language == null)
                    {
                        this.declaration.TranslationsOptions.Languages.Add(languageItem.Language);
                    }
                    else
                    {
                        this.declaration.TranslationsOptions.Languages.Remove(language);
                    }
                }
            }
        }

        private void LoadAndSetData()
        {
            this.declaration = this.declarationRepository.GetDeclaration();

            if (this.declaration == null)
            {
                // With no declaration the previous list is kept and no notification is raised.
                return;
            }

            var newLanguagesList = new System.Collections.Generic.List<LanguageViewModel>();

            if (!this.IsShortLanguageList)
            {
                // The full list contains only languages from Language.CreateCollection, so
                // selections made in per-country mode that are not in it are dropped first.
                this.RemoveCountrySpecificLanguagesFromSelectedLanguages();

                foreach (Language language in Language.CreateCollection())
                {
                    if (language.AvailableForExport)
                    {
                        LanguageViewModel languageItem = this.CreateLanguageViewModel(language, null);

                        newLanguagesList.Add(languageItem);
                    }
                }
            }
            else
            {
                foreach (Country country in Country.CreateCollection())
                {
                    foreach (Language language in country.Languages)
                    {
                        if (language.AvailableForExport)
                        {
                            // The same language can appear under several countries. Each of those
                            // items maps to one entry in the declaration, because selection is
                            // keyed by culture name.
                            LanguageViewModel languageItem = this.CreateLanguageViewModel(language, country.Name);

                            newLanguagesList.Add(languageItem);
                        }
                    }
                }
            }

            // Sorted by display name. In per-country mode this groups the items by country name.
            this.LanguagesCollection = new ReadOnlyCollection<LanguageViewModel>(
                newLanguagesList.OrderBy(x => x.DisplayName).ToArray());

            this.NotifyPropertyChanged(null);
        }

        private void OKCommandOnExecute(EmptyCommandParameter args)
        {
            // The finish-editing handlers run before the language change is published to other
            // subscribers.
            this.OnFinishEditingEvent(EventArgs.Empty);
            this.eventAggregator.GetEvent<TranslatableLanguagesChangedEvent>().Publish(CompositeEventArgs.Empty);
        }

        private void RemoveCountrySpecificLanguagesFromSelectedLanguages()
        {
            // Collects the languages whose culture name is missing from the full language
            // collection. They are gathered into an array first, so that removing them does not
            // change the collection being enumerated.
            Language[] languages =
                this.declaration.TranslationsOptions.Languages.Where(
                    x =>
                    !Language.CreateCollection().Any(y => y.CultureInfo.Name == x.CultureInfo.Name)).
                    ToArray();

            Array.ForEach(
                languages,
                x => this.declaration.TranslationsOptions.Languages.Remove(x));
        }
    }

    /// <summary>
    /// A payload-free Prism event type; subscribers receive CompositeEventArgs.
    /// </summary>
    public class TranslationViewActivatedEvent : CompositePresentationEvent<CompositeEventArgs>
    {
    }
}
