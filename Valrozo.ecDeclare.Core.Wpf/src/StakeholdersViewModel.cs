/*
 * Builds one StakeholderViewModel for each stakeholder role the current declaration needs, and
 * tracks which one is selected. Data is loaded at construction, on each current project change and
 * whenever the declaration type changes, because the type decides the set of roles. Each load
 * replaces the whole collection and adds any missing stakeholders to the declaration's own list.
 * It then selects the first role. The Unity container is handed on to each child view model.
 */
namespace Valrozo.ecDeclare.Core.Wpf {
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;

    using Unity;
    using Unity.Injection;
    using Unity.Lifetime;
    using Unity.Resolution;

    using Valrozo.ecDeclare.Infrastructure;
    using Valrozo.ecDeclare.Model;
    using Valrozo.Infrastructure.UI.Wpf;

    public class StakeholdersViewModel : ViewModelBase {
        private IUnityContainer container;
        private IDeclarationRepository declarationRepository;
        private StakeholderViewModel selectedStakeholder;
        private ObservableCollection<StakeholderViewModel> stakeholderViewModels;

        public StakeholdersViewModel(IUserSession userSession, IDeclarationRepository declarationRepository, IUnityContainer container) {
            if (userSession == null) {
                throw new ArgumentNullException("userSession", "userSession is null.");
            }

            if (declarationRepository == null) {
                throw new ArgumentNullException("declarationRepository", "declarationRepository is null.");
            }

            if (container == null) {
                throw new ArgumentNullException("container", "container is null.");
            }

            this.declarationRepository = declarationRepository;
            userSession.CurrentProjectChanged += this.UserSession_CurrentProjectChanged;
            this.container = container;
            // This starts at the original language code of translatable texts. Nothing in this
            // class changes it afterwards, although the setter is public.
            this.CurrentLanguage = TranslatableText.OriginalLanguageCode;
            this.LoadAndSetData();
        }

        public string CurrentLanguage {
            get;
            set;
        }

        public static string HeaderInfo {
            get {
                return Source.Views.DataInput.StakeHolders.StakeHoldersViewModelResource.ManufacturerTabHeading;
            }
        }

        public StakeholderViewModel SelectedStakeholderViewModel {
            get {
                return this.selectedStakeholder;
            }

            set {
                // The comparison is by reference, so assigning the instance already selected
                // raises no notification.
                if (this.selectedStakeholder != value) {
                    this.selectedStakeholder = value;
                    this.NotifyPropertyChanged("SelectedStakeholderViewModel");
                }
            }
        }

        public ObservableCollection<StakeholderViewModel> StakeholderViewModels {
            get {
                return this.stakeholderViewModels;
            }

            set {
                if (this.stakeholderViewModels != value) {
                    this.stakeholderViewModels = value;
                    this.NotifyPropertyChanged("StakeholderViewModels");
                }
            }
        }

        private void CreateViewModel(StakeHolderType stakeholderType, Collection<Stakeholder> stakeholders) {
            this.CreateViewModel(stakeholderType, stakeholders, null);
        }

        private void CreateViewModel(StakeHolderType stakeholderType, Collection<Stakeholder> stakeholders, Declaration declaration) {
            // SingleOrDefault throws InvalidOperationException if the declaration holds two
            // stakeholders of the same type. At most one stakeholder per type is therefore
            // assumed.
            var stakeholder = stakeholders.SingleOrDefault(sh => sh.StakeHolderType == stakeholderType);

            // A missing role is created empty and added to the declaration's own stakeholder list,
            // so loading the view also changes the model. For example, a machine declaration with
            // no stakeholders ends up with five.
            if (stakeholder == null) {
                stakeholder = new Stakeholder() { StakeHolderType = stakeholderType };
                stakeholders.Add(stakeholder);
            }

            // Only the authorised representative and the type-examination body (its certificate
            // number) receive the declaration; for all the others it stays null.
            this.StakeholderViewModels.Add(new StakeholderViewModel(stakeholder, this.container) { Declaration = declaration });
        }

        private void CreateStakeholderViewModels(Declaration declaration) {
            // A machine declaration (Annex II A) gets all five stakeholder types. A partly
            // completed machine (Annex II B) gets no notified bodies. Any other type throws.
            switch (declaration.DeclarationType) {
                case DeclarationType.Machine:
                    this.CreateViewModel(StakeHolderType.Manufacturer, declaration.Stakeholders);
                    this.CreateViewModel(StakeHolderType.AuthorizedRepresentative, declaration.Stakeholders, declaration);
                    this.CreateViewModel(StakeHolderType.NotifiedBodyTypeExamination, declaration.Stakeholders, declaration);
                    this.CreateViewModel(StakeHolderType.NotifiedBodyQualitySystem, declaration.Stakeholders);
                    this.CreateViewModel(StakeHolderType.TechnicalDossierReponsiblePerson, declaration.Stakeholders);
                    break;

                case DeclarationType.Machinery2006PartlyCompletedMachine:
                    this.CreateViewModel(StakeHolderType.Manufacturer, declaration.Stakeholders);
                    this.CreateViewModel(StakeHolderType.AuthorizedRepresentative, declaration.Stakeholders, declaration);
                    this.CreateViewModel(StakeHolderType.TechnicalDossierReponsiblePerson, declaration.Stakeholders);
                    break;

                default:
                    throw new InvalidOperationException("Unknown DeclarationType");
            }
        }

        private void LoadAndSetData() {
            var declaration = this.declarationRepository.GetDeclaration();
            if (declaration == null) {
                // With no declaration, both properties become null rather than an empty list, so
                // views must cope with a null collection.
                this.StakeholderViewModels = null;
                this.SelectedStakeholderViewModel = null;
            } else {
                // A fresh collection is assigned before it is filled. The setter notifies once,
                // and the later additions are reported through the collection's own change events.
                this.StakeholderViewModels = new ObservableCollection<StakeholderViewModel>();
                this.CreateStakeholderViewModels(declaration);
                // Manufacturer is created first for both supported types, so it becomes the
                // initial selection.
                this.SelectedStakeholderViewModel = this.StakeholderViewModels.FirstOrDefault();
            }

            // This notifies all properties, including CurrentLanguage, which raises no
            // notification of its own.
            this.NotifyPropertyChanged(null);
        }

        private void Declaration_PropertyChanged(object sender, PropertyChangedEventArgs e) {
            // A type change swaps the set of roles and the list is rebuilt. For example, going
            // from machine to partly completed drops the two notified bodies from the view, while
            // their stakeholders stay in the declaration's list.
            if (e.PropertyName == "DeclarationType") {
                this.LoadAndSetData();
            }
        }

        /// <summary>
        /// The list is rebuilt from the repository's declaration first. A handler is then attached
        /// to the new project's cached declaration so that later type changes trigger a rebuild.
        /// </summary>
        private void UserSession_CurrentProjectChanged(object sender, CurrentProjectChangedEventArgs e) {
            this.LoadAndSetData();
            if (e.Project != null && e.Project.CachedDeclaration != null) {
                e.Project.CachedDeclaration.PropertyChanged += this.Declaration_PropertyChanged;
            }
        }
    }
}
