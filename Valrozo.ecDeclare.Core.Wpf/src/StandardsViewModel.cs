/*
 * Manages two lists of standards for the current declaration: the ones attached to it and the ones
 * still available. The add and remove commands move an item from one list to the other.
 * SelectedStandards is mirrored into declaration.Standards by a CollectionChanged handler, so
 * every move in the UI changes the declaration object directly. The available list holds the
 * application-defined and then the user-defined standards from the document repository, minus any
 * already selected. Both lists are reloaded at construction, whenever the session's current
 * project changes, and (for the available list) after the reference documents manager dialog
 * returns.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using Valrozo.ecDeclare.Core.Wpf.Source.Views.DataInput.ReferenceDocumentsManager;
using Valrozo.ecDeclare.Core.Wpf.Source.Views.DataInput.Standards;
using Valrozo.ecDeclare.Infrastructure;
using Valrozo.ecDeclare.Model;
using Valrozo.Infrastructure;
using Valrozo.Infrastructure.UI;
using Valrozo.Infrastructure.UI.Wpf;
using Microsoft.Practices.Prism.Commands;
using Unity;
using Unity.Injection;
using Unity.Lifetime;
using Unity.Resolution;

namespace Valrozo.ecDeclare.Core.Wpf
{
    using Standard = Valrozo.ecDeclare.Model.Standard; // PresentationFramework has a namespace named Standard

    public class StandardsViewModel : ViewModelBase
    {
        #region Members

        /// <summary>
        /// Standards that can still be added. It is null when no declaration is loaded. Callers set
        /// it to null before a refill, because FillAvailableStandardsCollection only fills it when
        /// it is null.
        /// </summary>
        private ObservableCollection<Standard> availableStandards;

        private IUnityContainer container;

        /// <summary>
        /// The declaration whose Standards list is kept in step with SelectedStandards.
        /// LoadAndSetData replaces it on every call.
        /// </summary>
        private Declaration declaration;

        private IDeclarationRepository declarationRepository;

        private IDocumentRepository documentRepository;

        private DocumentType documentType;

        private ObservableCollection<Standard> selectedStandards;

        #endregion Members

        #region Constructor

        /// <summary>
        /// Default constructor
        /// </summary>        
        public StandardsViewModel(IUserSession userSession, IUnityContainer container, IDeclarationRepository declarationRepository)
        {
            if (userSession == null)
            {
                throw new ArgumentNullException("userSession", "userSession is null.");
            }

            if (container == null)
            {
                throw new ArgumentNullException("container", "container is null.");
            }
            
            if(declarationRepository == null)
            {
                throw new ArgumentNullException("declarationRepository", "declarationRepository is null.");
            }

            // Set before loading, because the repository queries in
            // FillAvailableStandardsCollection filter by this value.
            DocumentType = DocumentType.Standard;

            this.container = container;
            documentRepository = this.container.Resolve<IDocumentRepository>();
            ShowReferenceDocumentsManagerCommand = new DelegateCommand<string>(ShowReferenceDocumentsManagerCommandOnExecute);
            RemoveItemCommand = new DelegateCommand<EmptyCommandParameter>(RemoveItemCommandOnExecute, RemoveItemCommandOnCanExecute);
            AddItemCommand = new DelegateCommand<EmptyCommandParameter>(AddItemCommandOnExecute, AddItemCommandOnCanExecute);

            // A placeholder only. LoadAndSetData overwrites it at the end of the constructor.
            declaration = new Declaration();
            this.declarationRepository = declarationRepository;
           
            // Reloads both lists whenever the session switches to another project.
            userSession.CurrentProjectChanged+=UserSession_CurrentProjectChanged;

            // Must run after both repositories and the commands are assigned, since loading reads
            // both repositories.
            LoadAndSetData();
        }

        #endregion Constructor

        #region Public properties

        public DelegateCommand<EmptyCommandParameter> AddItemCommand { get; private set; }

        public ObservableCollection<Standard> AvailableStandards
        {
            get
            {
                return availableStandards;
            }

            private set
            {
                availableStandards = value;
                NotifyPropertyChanged("AvailableStandards");
            }
        }

        public DocumentType DocumentType
        {
            get
            {
                return documentType;
            }

            private set
            {
                documentType = value;
                NotifyPropertyChanged("DocumentType");
            }
        }

        public string HeaderInfo
        {
            get { return StandardsViewModelSource.StandardTabHeading; }
        }

        public DelegateCommand<EmptyCommandParameter> RemoveItemCommand { get; private set; }

        public Standard SelectedInAvailableStandards { get; set; }

        public Standard SelectedInUsedStandards { get; set; }

        public ObservableCollection<Standard> SelectedStandards
        {
            get
            {
                return selectedStandards;
            }

            // Raises no change notification itself. LoadAndSetData's NotifyPropertyChanged(null)
            // refreshes bindings after the collection is replaced.
            private set
            {
                selectedStandards = value;
            }
        }

        public DelegateCommand<string> ShowReferenceDocumentsManagerCommand { get; private set; }

        #endregion Public properties

        #region Public methods

        /// <summary>
        /// Filling an available rules
        /// </summary>
        public void FillAvailableStandardsCollection()
        {
            // Does nothing if the collection already exists. SelectedStandards must be non-null
            // here, because every candidate is checked against it.
            if (AvailableStandards == null)
            {
                AvailableStandards = new ObservableCollection<Standard>();

                foreach (var item in documentRepository.LoadApplicationDefined(DocumentType).Cast<Standard>())
                {
                    // Compares by Id, so a standard already in the declaration stays hidden even
                    // when the repository returns a different instance with the same Id.
                    if (!SelectedStandards.Any(x => x.Id == item.Id))
                    {
                        AvailableStandards.Add(item);
                    }
                }

                // User-defined standards are appended after the application-defined ones, which
                // sets their order in the list.
                foreach (var item in documentRepository.LoadUserDefined(DocumentType).Cast<Standard>())
                {
                    if (!SelectedStandards.Any(x => x.Id == item.Id))
                    {
                        AvailableStandards.Add(item);
                    }
                }
            }
        } 

        #endregion Public methods

        #region Private methods

        private bool AddItemCommandOnCanExecute(EmptyCommandParameter args)
        {
            return true;
        }

        private void AddItemCommandOnExecute(EmptyCommandParameter args)
        {
            // Adding to SelectedStandards fires SelectedStandards_CollectionChanged, which also
            // adds the standard to declaration.Standards. Nothing happens when no item is chosen.
            if (SelectedInAvailableStandards != null)
            {
                SelectedStandards.Add(SelectedInAvailableStandards);
                AvailableStandards.Remove(SelectedInAvailableStandards);
            }
        }

        /// <summary>
        /// Rebuilds SelectedStandards from the current declaration. The old collection's handler is
        /// detached before Clear. By this point LoadAndSetData has already replaced the
        /// declaration, so the Reset from Clear would otherwise wipe the newly loaded declaration's
        /// Standards.
        /// </summary>
        private void BindSelectedStandards()
        {
            if (SelectedStandards != null)
            {
                SelectedStandards.CollectionChanged -= SelectedStandards_CollectionChanged;
                SelectedStandards.Clear();
                SelectedStandards = null;
            }

            SelectedStandards = new ObservableCollection<Standard>();
            foreach (var item in declaration.Standards)
            {
                SelectedStandards.Add(item);
            }
            // Attached only after the copy loop. If it were attached earlier, each item copied
            // from declaration.Standards would be added back to it a second time.
            selectedStandards.CollectionChanged += SelectedStandards_CollectionChanged;
        }

        private void LoadAndSetData()
        {
            // A null result leaves every list and selection null below.
            declaration = declarationRepository.GetDeclaration();

            if (declaration == null)
            {
                AvailableStandards = null;
                SelectedStandards = null;
                SelectedInAvailableStandards = null;
                SelectedInUsedStandards = null;
            }
            else
            {
                BindSelectedStandards();

                AvailableStandards = null;
                // Must follow BindSelectedStandards, because the refill leaves out whatever is
                // already selected.
                FillAvailableStandardsCollection();
            }

            // A null property name makes bindings treat every property as changed. This also
            // covers SelectedStandards, whose setter raises nothing.
            NotifyPropertyChanged(null);
        }

        private bool RemoveItemCommandOnCanExecute(EmptyCommandParameter args)
        {
            return true;
        }
   
        private void RemoveItemCommandOnExecute(EmptyCommandParameter args)
        {
            if (SelectedInUsedStandards != null)
            {
                // The standard goes back to the available list. Removing it from SelectedStandards
                // then removes it from declaration.Standards through the handler.
                AvailableStandards.Add(SelectedInUsedStandards);
                SelectedStandards.Remove(SelectedInUsedStandards);
            }
        }

        /// <summary>
        /// Only Add, Remove and Reset are mirrored into declaration.Standards. Move and Replace are
        /// not handled.
        /// </summary>
        private void SelectedStandards_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (var item in e.NewItems)
                {
                    // The as cast yields null for an item that is not a Standard, and that null is
                    // what gets added.
                    declaration.Standards.Add(item as Standard);
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                foreach (var item in e.OldItems)
                {
                    declaration.Standards.Remove(item as Standard);
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                declaration.Standards.Clear();
            }
        }

        private void ShowReferenceDocumentsManagerCommandOnExecute(string args)
        {
            var referenceDocumentsManager = container.Resolve<DocumentsManager>();
            // Opens the manager on standards regardless of this view model's DocumentType
            // property.
            referenceDocumentsManager.LoadAndSetEnvironment(DocumentType.Standard);
            referenceDocumentsManager.ShowDialog();
            // Runs after ShowDialog returns, so the refill picks up standards created or deleted
            // in the dialog.
            AvailableStandards = null;
            FillAvailableStandardsCollection();
        }

        private void UserSession_CurrentProjectChanged(object sender, CurrentProjectChangedEventArgs e)
        {
            LoadAndSetData();
        }

        #endregion Private methods
    }
}
