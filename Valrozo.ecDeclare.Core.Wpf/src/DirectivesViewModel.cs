/*
 * Keeps two lists of directives for the current declaration: the ones it uses and the ones still
 * available to pick. The used list is copied from the declaration and kept in step with it through
 * a collection-changed handler, so the add and remove commands only move items between the two
 * observable lists. The available list is built from the application-defined and user-defined
 * directives in the document repository, leaving out any whose Id is already used. Both lists are
 * rebuilt from the declaration repository whenever the session's current project changes, and the
 * available list is rebuilt after the reference documents dialog closes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using Unity;
using Unity.Injection;
using Unity.Lifetime;
using Unity.Resolution;
using Microsoft.Practices.Prism.Commands;

using Valrozo.Infrastructure.UI.Wpf;
using Valrozo.ecDeclare.Model;
using Valrozo.Infrastructure;
using Valrozo.ecDeclare.Infrastructure;
using Valrozo.ecDeclare.Core.Wpf.Source.Views.DataInput.Directives;

namespace Valrozo.ecDeclare.Core.Wpf
{
    /// <summary>
    /// 1. Загружает из репозитория по типу DocumentType
    /// 2. Вызывает окно-диалог с собственной моделью
    /// 3. Передает из диалога данные в общу часть приложения (Specifications)
    /// </summary>
    public class DirectivesViewModel : ViewModelBase
    {
        #region public members

        /// <summary>
        /// All three arguments are required; the document repository is not passed in but resolved
        /// from the container itself.
        /// </summary>
        public DirectivesViewModel(IUserSession userSession, 
            IUnityContainer container, 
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

            // DocumentType has to be set before LoadAndSetData below, because the available list
            // is loaded from the repository by this type.
            this.DocumentType = DocumentType.Directive;

            this.container = container;
            documentRepository = container.Resolve<IDocumentRepository>();
            
            ShowReferenceDocumentsManagerCommand = new DelegateCommand<string>(ShowReferenceDocumentsManagerCommandOnExecute);
            AddItemCommand = new DelegateCommand<EmptyCommandParameter>(AddItemCommandOnExecute, AddItemCommandOnCanExecute);
            RemoveItemCommand = new DelegateCommand<EmptyCommandParameter>(RemoveItemCommandOnExecute, RemoveItemCommandOnCanExecute);

            // declarationRepository must be assigned before LoadAndSetData runs, since that call
            // reads the declaration through it.
            this.declarationRepository = declarationRepository;

            // для смены декларации
            userSession.CurrentProjectChanged += UserSession_CurrentProjectChanged;
            
            // Initial load; later full reloads come from the project-change handler.
            LoadAndSetData();
        }

        public DelegateCommand<EmptyCommandParameter> AddItemCommand { get; private set; }

        /// <summary>
        /// Replacing the collection raises a change notification; setting it to null is also how
        /// callers make FillAvailableDirectivesCollection build it again.
        /// </summary>
        public ObservableCollection<Directive> AvailableDirectives
        {
            get { return availableDirectives; }

            private set {
                availableDirectives = value;
                NotifyPropertyChanged("AvailableDirectives");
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
            get
            {
                return DirectivesViewModelResource.DirectivesTabHeading;
            }
        }

        public DelegateCommand<EmptyCommandParameter> RemoveItemCommand { get; private set; }

        /// <summary>
        /// Replacing this collection raises no notification itself; LoadAndSetData refreshes all
        /// bindings with NotifyPropertyChanged(null) after rebinding it.
        /// </summary>
        public ObservableCollection<Directive> SelectedDirectives { get; private set; }

        /// <summary>
        /// Read by AddItemCommandOnExecute; null means there is nothing to add.
        /// </summary>
        public Directive SelectedInAvailableDirectives { get; set; }

        public Directive SelectedInUsedDirectives { get; set; }

        public DelegateCommand<string> ShowReferenceDocumentsManagerCommand { get; private set; }

        /// <summary>
        /// следить за изменениями в коллекции использованных директив
        /// </summary>
        public void SelectedDirectives_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Mirrors edits of the used list into declaration.Directives: added items are
            // appended, removed items are removed, and a Reset clears the declaration's list;
            // other actions such as Move or Replace change nothing in the declaration.
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
            {
                foreach (object newitem in e.NewItems)
	            {
                    declaration.Directives.Add(newitem as Directive);
        	    }
            }
            
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Remove)
            {
                foreach (object olditem in e.OldItems)
                {
                    declaration.Directives.Remove(olditem as Directive);
                }
            }

            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Reset)
            {
                declaration.Directives.Clear();
            }
        }

        #endregion
       
        #region private members
        
        /// <summary>
        /// Always enabled; the execute handler checks the selection instead.
        /// </summary>
        private bool AddItemCommandOnCanExecute(EmptyCommandParameter args)
        {
            return true;
        }
        
        /// <summary>
        /// Adding to SelectedDirectives fires the collection-changed handler, which puts the
        /// directive into the declaration; the directive is then dropped from the available list.
        /// </summary>
        private void AddItemCommandOnExecute(EmptyCommandParameter args)
        {
            if (SelectedInAvailableDirectives != null)
            {
                SelectedDirectives.Add(SelectedInAvailableDirectives);
                AvailableDirectives.Remove(SelectedInAvailableDirectives);
            }
        }

        /// <summary>
        /// Rebuilds the used list as a fresh copy of declaration.Directives.
        /// </summary>
        private void BindSelectedDirectives()
        {
            if (SelectedDirectives != null)
            {
                // The handler is detached before Clear, otherwise the Reset raised by Clear would
                // wipe declaration.Directives, which by now already refers to the newly loaded
                // declaration.
                SelectedDirectives.CollectionChanged -= SelectedDirectives_CollectionChanged;
                SelectedDirectives.Clear();
                SelectedDirectives = null;
            }

            SelectedDirectives = new ObservableCollection<Directive>();

            // Copying happens before the handler is attached, so these additions are not written
            // back into the declaration a second time.
            foreach (Directive doc in declaration.Directives) SelectedDirectives.Add(doc);

            SelectedDirectives.CollectionChanged += SelectedDirectives_CollectionChanged;
        }

        /// <summary>
        /// из приложения и пользователя
        /// </summary>
        private void FillAvailableDirectivesCollection()
        {
            // Builds the list only when it is null, so a caller that wants fresh data sets
            // AvailableDirectives to null first.
            if (AvailableDirectives == null)
            {
                AvailableDirectives = new ObservableCollection<Directive>();

                foreach (Directive item in documentRepository.LoadApplicationDefined(DocumentType))
                {
                    // Filtering is by Id against the used list only, e.g. with used Ids {5} and
                    // application Ids {3, 5} just 3 is added; the application and user lists are
                    // not checked against each other.
                    if (!SelectedDirectives.Any(x => x.Id == item.Id))
                        AvailableDirectives.Add(item);
                }
                foreach (Directive item in documentRepository.LoadUserDefined(DocumentType))
                {
                    if (!SelectedDirectives.Any(x => x.Id == item.Id))
                        AvailableDirectives.Add(item);
                }
            }
        }

        private void LoadAndSetData()
        {
            declaration = declarationRepository.GetDeclaration();

            // With no declaration every list and selection is cleared instead of bound.
            if (declaration == null)
            {
                AvailableDirectives = null;
                SelectedDirectives = null;
                SelectedInAvailableDirectives = null;
                SelectedInUsedDirectives = null;                
            }
            else 
            {
                BindSelectedDirectives();
                FillAvailableDirectivesCollection();
            }

            // Passing null signals that all properties changed, which covers SelectedDirectives
            // and the two selections that have no notifications of their own.
            NotifyPropertyChanged(null);
        }        

        private bool RemoveItemCommandOnCanExecute(EmptyCommandParameter args)
        {
            return true;
        }

        private void RemoveItemCommandOnExecute(EmptyCommandParameter args)
        {
            // Moves the focused used directive back to the available list; removing it from
            // SelectedDirectives also removes it from the declaration through the handler.
            if (SelectedInUsedDirectives != null)
            {
                AvailableDirectives.Add(SelectedInUsedDirectives);
                SelectedDirectives.Remove(SelectedInUsedDirectives);
            }
        }
        
        /// <summary>
        /// создать и отобразить окно-диалог для ввода и редактирования директив
        /// </summary>
        private void ShowReferenceDocumentsManagerCommandOnExecute(string args)
        {
            // The dialog is resolved from the container and shown modally, so the lines after
            // ShowDialog run only once it has been closed.
            DocumentsManager dlg = container.Resolve<DocumentsManager>();
            dlg.LoadAndSetEnvironment(DocumentType.Directive);
            dlg.ShowDialog();
            // Resetting to null makes FillAvailableDirectivesCollection reload, picking up
            // user-defined directives edited in the dialog.
            AvailableDirectives = null;
            FillAvailableDirectivesCollection();
        }
        /// <summary>
        /// обработка изменения сессии
        /// </summary>
        private void UserSession_CurrentProjectChanged(object sender, CurrentProjectChangedEventArgs e)
        {
            // Reloads the declaration for the new project and rebinds both lists.
            LoadAndSetData();
        }
        #endregion

        #region private fields

        private ObservableCollection<Directive> availableDirectives;
        private IUnityContainer container;

        private Declaration declaration;
        private IDeclarationRepository declarationRepository;

        private IDocumentRepository documentRepository;

        private DocumentType documentType;
        
        
        #endregion
    }
}
