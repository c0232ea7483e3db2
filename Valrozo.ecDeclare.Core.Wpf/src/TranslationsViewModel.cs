/*
 * Builds a read-only list of translatable text fields from the current declaration. The list
 * starts with six identification rows, followed by one group for each active stakeholder of five
 * kinds, in a fixed order. It is rebuilt at construction, whenever the session's project changes,
 * and each time a TranslationViewActivatedEvent is published through the event aggregator. The
 * class also exposes the declaration's own translation language collection, plus a command that
 * opens the translations manager dialog.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Valrozo.ecDeclare.Core.Wpf.Source.Views.Translations;
using Valrozo.ecDeclare.Core.Wpf.Source.Views.Translations.TranslationsManager;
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

namespace Valrozo.ecDeclare.Core.Wpf
{
    public class TranslationsViewModel : ViewModelBase
    {
        #region Private fields

        private IUnityContainer container;

        /// <summary>
        /// Null when the repository returns no declaration. SelectedTranslations then returns null
        /// as well.
        /// </summary>
        private Declaration declaration;

        private IDeclarationRepository declarationRepository;

        /// <summary>
        /// Replaced as a whole on each rebuild, never edited in place.
        /// </summary>
        private ReadOnlyCollection<TranslatableItemViewModel> translatableList;

        #endregion Private fields

        #region Constructors

        /// <summary>
        /// Creates the view model.
        /// </summary>
        /// <param name="userSession">An instance of user session.</param>
        /// <param name="container">An instance of unity container.</param>
        /// <param name="declarationRepository">An instance of declaration repository.</param>
        /// <param name="eventAggregator">An instance of event aggregator.</param>
        public TranslationsViewModel(IUserSession userSession, IUnityContainer container, IDeclarationRepository declarationRepository, EventAggregator eventAggregator)
        {
            if (userSession == null)
            {
                throw new ArgumentNullException("userSession", "userSession is null.");
            }

            if (container == null)
            {
                throw new ArgumentNullException("container", "container is null.");
            }

            if(declarationRepository==null)
            {
                throw new ArgumentNullException("declarationRepository", "declarationRepository is null.");
            }

            if(eventAggregator==null)
            {
                throw new ArgumentNullException("eventAggregator", "eventAggregator is null.");
            }

            this.container = container;
            this.declarationRepository = declarationRepository;

            var translationViewActivatedEvent = eventAggregator.GetEvent<TranslationViewActivatedEvent>();
            // The event payload is ignored. Each activation rereads the declaration, so fields
            // edited in other views show up here.
            translationViewActivatedEvent.Subscribe(compositeEventArgs => LoadAndSetData());

            // Loads again whenever the session switches to another project.
            userSession.CurrentProjectChanged += UserSession_CurrentProjectChanged;

            LoadAndSetData();

            ShowTranslationsManager = new DelegateCommand<EmptyCommandParameter>(ShowTranslationsManagerCommandOnExecute);
        } 

        #endregion Constructors

        #region Public properties

        public Collection<Language> SelectedTranslations
        {
            get
            {
                if (declaration == null)
                {
                    return null;
                }
                // Returns the declaration's own collection, read on every get, so changes to it
                // act on the declaration itself. TranslationsOptions must be non-null.
                return declaration.TranslationsOptions.Languages;
            }
        }

        public DelegateCommand<EmptyCommandParameter> ShowTranslationsManager { get; private set; }

        public ReadOnlyCollection<TranslatableItemViewModel> TranslatableList
        {
            get { return translatableList; }
            set
            {
                translatableList = value;
                NotifyPropertyChanged("TranslatableList");
            }
        } 

        #endregion Public properties

        #region Private methods

        /// <summary>
        /// Fetches the declaration from the repository again on every call, rather than reusing the
        /// cached one.
        /// </summary>
        private void LoadAndSetData()
        {
            declaration = declarationRepository.GetDeclaration();

            LoadAndSetTranslatableItems(declaration);

            // Notifies every property, which also refreshes SelectedTranslations, since it is
            // computed from the new declaration.
            NotifyPropertyChanged(null);
        }

        /// <summary>
        /// The parameter shadows the field of the same name. Callers pass the freshly loaded field
        /// value.
        /// </summary>
        private void LoadAndSetTranslatableItems(Declaration declaration)
        {
            if (declaration == null)
            {
                // Leaves TranslatableList untouched, so the previous list stays in place when
                // there is no declaration.
                return;
            }

            // These six identification rows are always present, with Function shown multiline.
            // declaration.Identification must be non-null.
            var translatableItems = new List<TranslatableItemViewModel>
                {
                    new TranslatableItemViewModel(TranslationsViewModelResource.Identification, TranslationsViewModelResource.GenericName,declaration.Identification.GenericName),
                    new TranslatableItemViewModel(TranslationsViewModelResource.Identification, TranslationsViewModelResource.CommercielName,declaration.Identification.CommercialName),
                    new TranslatableItemViewModel(TranslationsViewModelResource.Identification, TranslationsViewModelResource.Model,declaration.Identification.Model),
                    new TranslatableItemViewModel(TranslationsViewModelResource.Identification, TranslationsViewModelResource.Type,declaration.Identification.Type),
                    new TranslatableItemViewModel(TranslationsViewModelResource.Identification, TranslationsViewModelResource.SerialNumber,declaration.Identification.Serialnumber),
                    new TranslatableItemViewModel(TranslationsViewModelResource.Identification, TranslationsViewModelResource.Function,declaration.Identification.Function) { IsMultiline = true },
                };

            // SingleOrDefault throws InvalidOperationException if the declaration holds more than
            // one stakeholder of this type. It returns null if there is none.
            var manufacturer = declaration.Stakeholders.SingleOrDefault(x => x.StakeHolderType == StakeHolderType.Manufacturer);
            // A stakeholder that is present but inactive contributes no rows.
            if (manufacturer != null && manufacturer.IsActive)
            {
                translatableItems.Add(new TranslatableItemViewModel(TranslationsViewModelResource.Manufacurer, TranslationsViewModelResource.BusinessName, manufacturer.CompanyName));
                translatableItems.Add(new TranslatableItemViewModel(TranslationsViewModelResource.Manufacurer, TranslationsViewModelResource.Address, manufacturer.Address) { IsMultiline = true });
                translatableItems.Add(new TranslatableItemViewModel(TranslationsViewModelResource.Manufacurer, TranslationsViewModelResource.Country, manufacturer.Country));
                translatableItems.Add(new TranslatableItemViewModel(TranslationsViewModelResource.Manufacurer, TranslationsViewModelResource.Name, manufacturer.Name));
                translatableItems.Add(new TranslatableItemViewModel(TranslationsViewModelResource.Manufacurer, TranslationsViewModelResource.Position, manufacturer.Position));
            }

            // Like the manufacturer, this adds five rows: business name, address, country, name
            // and position.
            var representative= declaration.Stakeholders.SingleOrDefault(x => x.StakeHolderType == StakeHolderType.AuthorizedRepresentative);
            if (representative != null && representative.IsActive)
            {
                translatableItems.Add(new TranslatableItemViewModel(TranslationsViewModelResource.Representative, TranslationsViewModelResource.BusinessName, representative.CompanyName));
                translatableItems.Add(new TranslatableItemViewModel(TranslationsViewModelResource.Representative, TranslationsViewModelResource.Address, representative.Address) { IsMultiline = true });
                translatableItems.Add(new TranslatableItemViewModel(TranslationsViewModelResource.Representative, TranslationsViewModelResource.Country, representative.Country));
                translatableItems.Add(new TranslatableItemViewModel(TranslationsViewModelResource.Representative, TranslationsViewModelResource.Name, representative.Name));
                translatableItems.Add(new TranslatableItemViewModel(TranslationsViewModelResource.Representative, TranslationsViewModelResource.Position, representative.Position));
            }

            // This group adds only three rows (business name, address and country), with no
            // contact name or position.
            var typeExamination= declaration.Stakeholders.SingleOrDefault(x => x.StakeHolderType == StakeHolderType.NotifiedBodyTypeExamination);
            if (typeExamination != null && typeExamination.IsActive)
            {
                translatableItems.Add(new TranslatableItemViewModel(TranslationsViewModelResource.TypeExamination, TranslationsViewModelResource.BusinessName, typeExamination.CompanyName));
                translatableItems.Add(new TranslatableItemViewModel(TranslationsViewModelResource.TypeExamination, TranslationsViewModelResource.Address, typeExamination.Address) { IsMultiline = true });
                translatableItems.Add(new TranslatableItemViewModel(TranslationsViewModelResource.TypeExamination, TranslationsViewModelResource.Country, typeExamination.Country));
            }

                // This group also adds just business name, address and country.
                var qualitySystem = declaration.Stakeholders.SingleOrDefault(x => x.StakeHolderType == StakeHolderType.NotifiedBodyQualitySystem);
                if (qualitySystem != null && qualitySystem.IsActive)
                {
                    translatableItems.Add(new TranslatableItemViewModel(TranslationsViewModelResource.QualitySystem, TranslationsViewModelResource.BusinessName, qualitySystem.CompanyName));
                    translatableItems.Add(new TranslatableItemViewModel(TranslationsViewModelResource.QualitySystem, TranslationsViewModelResource.Address, qualitySystem.Address) { IsMultiline = true });
                    translatableItems.Add(new TranslatableItemViewModel(TranslationsViewModelResource.QualitySystem, TranslationsViewModelResource.Country, qualitySystem.Country));
                }


                // This group adds the full five rows, contact name and position included.
                var technicalFile = declaration.Stakeholders.SingleOrDefault(x => x.StakeHolderType == StakeHolderType.TechnicalDossierReponsiblePerson);
                if (technicalFile != null && technicalFile.IsActive)
                {
                    translatableItems.Add(new TranslatableItemViewModel(TranslationsViewModelResource.TechnicalFile, TranslationsViewModelResource.BusinessName, technicalFile.CompanyName));
                translatableItems.Add(new TranslatableItemViewModel(TranslationsViewModelResource.TechnicalFile, TranslationsViewModelResource.Address, technicalFile.Address) { IsMultiline = true });
                translatableItems.Add(new TranslatableItemViewModel(TranslationsViewModelResource.TechnicalFile, TranslationsViewModelResource.Country, technicalFile.Country));
                translatableItems.Add(new TranslatableItemViewModel(TranslationsViewModelResource.TechnicalFile, TranslationsViewModelResource.Name, technicalFile.Name));
                translatableItems.Add(new TranslatableItemViewModel(TranslationsViewModelResource.TechnicalFile, TranslationsViewModelResource.Position, technicalFile.Position));
                }

            // With all five stakeholders active, the list has 6 + 5 + 5 + 3 + 3 + 5 = 27 rows.
            // With none active, it has 6 rows.
            TranslatableList = new ReadOnlyCollection<TranslatableItemViewModel>(translatableItems);
        }

        private void ShowTranslationsManagerCommandOnExecute(EmptyCommandParameter args)
        {
            var translationsManager = container.Resolve<TranslationsManager>();
            // Nothing is reloaded when the dialog returns. The list refreshes on the next
            // activation event or project change.
            translationsManager.ShowDialog();
        }

        private void UserSession_CurrentProjectChanged(object sender, CurrentProjectChangedEventArgs e)
        {
            LoadAndSetData();
        }

        #endregion Private methods
    }
}
