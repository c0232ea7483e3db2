/*
 * Backs the specifications tab, where the user moves specification documents between an
 * "available" list and a "selected" list. The selected list is rebuilt from the declaration's
 * Specifications on each load. A CollectionChanged handler then forwards later adds, removes and
 * resets on it into the declaration. The available list comes from the document repository's
 * user-defined Specification documents, minus any whose Id is already selected. The add and remove
 * commands move the highlighted item from one list to the other, and the documents-manager command
 * reloads the available list after its dialog closes.
 */
namespace Valrozo.ecDeclare.Core.Wpf
{
    #region Using Directives

    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Collections.Generic;
    using System.Collections.Specialized;

    using Valrozo.ecDeclare.Core.Wpf.Source.Views.DataInput.Specifications;
    using Valrozo.ecDeclare.Infrastructure;
    using Valrozo.ecDeclare.Model;
    using Valrozo.Infrastructure;
    using Valrozo.Infrastructure.UI.Wpf;

    using Microsoft.Practices.Prism.Commands;
    using Unity;
    using Unity.Injection;
    using Unity.Lifetime;
    using Unity.Resolution;

    #endregion
    
    public class SpecificationsViewModel : ViewModelBase
    {
        private IDeclarationRepository declarationRepository;
          private ObservableCollection<Specification> availableSpecifications;
        /// <summary>
        /// Used to resolve the document repository and, on each request, a new-or-shared
        /// DocumentsManager dialog. What comes back depends on the container's registrations.
        /// </summary>
        private IUnityContainer container; 
        private Declaration declaration;
        
        private IDocumentRepository documentRepository;
        private DocumentType documentType;
          /// <summary>
          /// Mirrors the declaration's Specifications. Changes made to it after binding are written
          /// through by SelectedSpecifications_CollectionChanged.
          /// </summary>
          private ObservableCollection<Specification> selectedSpecifications;
        
        public SpecificationsViewModel(IUserSession userSession, IUnityContainer container,
            IDeclarationRepository declarationRepository)
        {
            if (userSession == null)
            {
                throw new ArgumentNullException("userSession", "userSession is null.");
            }

            if (container == null)
            {
                throw new ArgumentNullException("container", "container is null.");
            }

            if (declarationRepository == null)
            {
                throw new ArgumentNullException("declarationRepository", "declarationRepository is null.");
            }
            
            // Fixed to Specification: both the repository query and the manager dialog work on
            // this document type.
            this.DocumentType = DocumentType.Specification;
            this.container = container;

            this.documentRepository = this.container.Resolve<IDocumentRepository>();
            
            this.ShowReferenceDocumentsManagerCommand =
                new DelegateCommand<string>(this.ShowReferenceDocumentsManagerCommandOnExecute);

            this.AddItemCommand =
                new DelegateCommand<EmptyCommandParameter>(this.AddItemCommandOnExecute, this.AddItemCommandOnCanExecute);
            this.RemoveItemCommand =
                new DelegateCommand<EmptyCommandParameter>(
                    this.RemoveItemCommandOnExecute, this.RemoveItemCommandOnCanExecute);

            // A placeholder only; LoadAndSetData replaces it with the repository's declaration a
            // few lines later.
            this.declaration = new Declaration();
            this.declarationRepository = declarationRepository;

            userSession.CurrentProjectChanged += this.UserSession_CurrentProjectChanged;

            this.LoadAndSetData();
        }

        public DelegateCommand<EmptyCommandParameter> AddItemCommand { get; private set; }
        
        public ObservableCollection<Specification> AvailableSpecifications
        {
            get
            {
                return this.availableSpecifications;
            }

            private set
            {
                this.availableSpecifications = value;
                NotifyPropertyChanged("AvailableSpecifications");
            }
        }

        public DocumentType DocumentType
        {
            get
            {
                return this.documentType;
            }

            private set
            {
                this.documentType = value;
                NotifyPropertyChanged("DocumentType");
            }
        }

        public string HeaderInfo
        {
            get
            {
                return SpecificationsViewModelResource.SpecificationsTabHeading;
            }
        }

        public DelegateCommand<EmptyCommandParameter> RemoveItemCommand { get; private set; }

        public Specification SelectedInAvailableSpecifications { get; set; }

        public Specification SelectedInUsedSpecifications { get; set; }

        public ObservableCollection<Specification> SelectedSpecifications
        {
            get
            {
                return this.selectedSpecifications;
            }

            // Unlike the other list, the setter raises no notification. The whole-object
            // notification at the end of LoadAndSetData is what tells bindings about a new
            // collection.
            private set
            {
                this.selectedSpecifications = value;
            }
        }

        public DelegateCommand<string> ShowReferenceDocumentsManagerCommand { get; private set; }

        public void SelectedSpecifications_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Keeps the declaration in step with the list. For example, moving one item in adds it
            // here, and Clear on the list arrives as Reset and empties the declaration's list.
            // Replace and Move actions are not forwarded.
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (var newItem in e.NewItems)
                {
                    // The cast yields null for an item that is not a Specification, and that null
                    // is then added.
                    this.declaration.Specifications.Add(newItem as Specification);
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                foreach (var oldItem in e.OldItems)
                {
                    this.declaration.Specifications.Remove(oldItem as Specification);
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                this.declaration.Specifications.Clear();
            }
        }

        private bool AddItemCommandOnCanExecute(EmptyCommandParameter args)
        {
            return true;
        }

        private void AddItemCommandOnExecute(EmptyCommandParameter args)
        {
            if (this.SelectedInAvailableSpecifications != null)
            {
                // Adds to the selected list first, which writes the item into the declaration,
                // then removes it from the available list. The selection property still points at
                // the moved item afterwards.
                this.selectedSpecifications.Add(SelectedInAvailableSpecifications);
                AvailableSpecifications.Remove(SelectedInAvailableSpecifications);
            }
        }

        private void BindSelectedSpecification()
        {
            if (this.SelectedSpecifications != null)
            {
                // The old list is detached before Clear. Otherwise Clear would raise Reset and the
                // handler would empty the Specifications of the newly loaded declaration, which
                // this.declaration already refers to.
                this.SelectedSpecifications.CollectionChanged -= this.SelectedSpecifications_CollectionChanged;
                this.SelectedSpecifications.Clear();
                this.SelectedSpecifications = null;
            }

            this.SelectedSpecifications = new ObservableCollection<Specification>();

            // Filled before the handler is attached, so copying the existing items does not add
            // them to the declaration a second time.
            foreach (var item in this.declaration.Specifications)
            {
                SelectedSpecifications.Add(item);
            }

            // From here on, every change to the list is written into the declaration.
            this.SelectedSpecifications.CollectionChanged += this.SelectedSpecifications_CollectionChanged;
        }

        private void FillAvailableSpecificationCollection()
        {
            // Builds the list only when it is null. Callers that want fresh data set it to null
            // first, as the documents-manager command does.
            if (this.AvailableSpecifications == null)
            {
                this.AvailableSpecifications = new ObservableCollection<Specification>();

                foreach (Specification item in this.documentRepository.LoadUserDefined(this.DocumentType))
                {
                    // Matching is by Id, not by reference, so a repository copy of an already
                    // selected specification is left out. SelectedSpecifications must already be
                    // bound, which LoadAndSetData guarantees by calling BindSelectedSpecification
                    // first.
                    if (!this.SelectedSpecifications.Any(x => (x.Id == item.Id)))
                    {
                        this.AvailableSpecifications.Add(item);
                    }
                }
            }
        }

        private void LoadAndSetData()
        {
            this.declaration = this.declarationRepository.GetDeclaration();

            if (this.declaration == null)
            {
                this.AvailableSpecifications = null;
                // Sets the field directly, so the old list keeps its handler attached. The final
                // all-properties notification still reports the null.
                this.selectedSpecifications = null;
                this.SelectedInAvailableSpecifications = null;
                this.SelectedInUsedSpecifications = null;
            }
            else
            {
                // The order matters: the available list filters against the selected list, so the
                // selected list must be built first.
                this.BindSelectedSpecification();
                this.FillAvailableSpecificationCollection();
            }

            this.NotifyPropertyChanged(null);
        }

        private bool RemoveItemCommandOnCanExecute(EmptyCommandParameter args)
        {
            return true;
        }

        private void RemoveItemCommandOnExecute(EmptyCommandParameter args)
        {
            if (this.SelectedInUsedSpecifications != null)
            {
                // The mirror of the add command: the item goes back to the available list, and
                // removing it from the selected list removes it from the declaration.
                this.availableSpecifications.Add(SelectedInUsedSpecifications);
                this.selectedSpecifications.Remove(SelectedInUsedSpecifications);
            }
        }

        private void ShowReferenceDocumentsManagerCommandOnExecute(string args)
        {
            var documentsManager = this.container.Resolve<DocumentsManager>();
            documentsManager.LoadAndSetEnvironment(DocumentType.Specification);
            documentsManager.ShowDialog();

            // Forces FillAvailableSpecificationCollection to query the repository again, so
            // documents added or deleted in the dialog appear in the list.
            this.AvailableSpecifications = null;
            FillAvailableSpecificationCollection();
        }

        private void UserSession_CurrentProjectChanged(object sender, CurrentProjectChangedEventArgs e)
        {
            this.LoadAndSetData();
        }

    }
}
