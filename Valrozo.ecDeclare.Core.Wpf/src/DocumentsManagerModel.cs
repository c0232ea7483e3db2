/*
 * Backs a modal editor for the user-defined documents of one document type, where each document's
 * publication number, title number and title text are edited per language. LoadAndSetEnvironment
 * must run first: it fixes the type, sets the header, loads the editable list from the repository
 * and selects its first entry. Changing the selection rebuilds one translation grid row per
 * exportable language and refreshes every bound property. OK writes the whole list back to the
 * repository while Cancel does not, but both raise FinishEditingEvent so the host can close the
 * dialog.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using Microsoft.Practices.Prism.Commands;
using Unity;
using Unity.Injection;
using Unity.Lifetime;
using Unity.Resolution;

using Valrozo.Infrastructure;
using Valrozo.Infrastructure.UI.Wpf;
using Valrozo.ecDeclare.Model;
using Valrozo.ecDeclare.Core.Wpf.Source.Views.DataInput.ReferenceDocumentsManager;
using Valrozo.ecDeclare.Infrastructure;

namespace Valrozo.ecDeclare.Core.Wpf
{
    /// <summary>
    /// 1. Загружает по типу Items, по выбранному - DocumentTranslationItems
    /// 2. Передает данные в Items и DocumentTranslationItems
    /// </summary>
    public class DocumentsManagerModel : ViewModelBase
    {
        private readonly IDocumentRepository documentRepository;
        private IUnityContainer container;
        #region public members

        /// <summary>
        /// userSession and documentRepository are checked for null; the container is stored as
        /// given.
        /// </summary>
        public DocumentsManagerModel(
            IUserSession userSession, 
            IUnityContainer container,
            IDocumentRepository documentRepository
            )
        {
            if (userSession == null)
            {
                throw new ArgumentNullException("userSession", "userSession is null.");
            }

            if (documentRepository == null)
            {
                throw new ArgumentNullException("documentRepository", "documentRepository is null.");
            }

            this.container = container;

            AddItemCommand = new DelegateCommand<EmptyCommandParameter>(AddItemCommandOnExecute);
            DeleteItemCommand = new DelegateCommand<EmptyCommandParameter>(DeleteItemCommandOnExecute);
            OKCommand = new DelegateCommand<EmptyCommandParameter>(OKCommandOnExecute);
            CancelCommand = new DelegateCommand<EmptyCommandParameter>(CancelCommandOnExecute);

            this.documentRepository = documentRepository;
            // Defaults until LoadAndSetEnvironment supplies the real type; text is read and
            // written in the original language unless CurrentLanguage is changed.
            this.DocumentType = DocumentType.Directive;
            this.CurrentLanguage = TranslatableText.OriginalLanguageCode;
            // Created here so FillTitleCollection can always clear it; Items, by contrast, stays
            // null until LoadData runs.
            this.DocumentTranslationItems = new ObservableCollection<TranslationGridRowModel>();
        }

        // внешнее событие
        public event EventHandler<EventArgs> FinishEditingEvent;

        public DelegateCommand<EmptyCommandParameter> AddItemCommand { get; private set; }

        public DelegateCommand<EmptyCommandParameter> CancelCommand { get; private set; }

        /// <summary>
        /// Language code the three text properties use to get and set the selected document's text;
        /// changing it raises no notification.
        /// </summary>
        public string CurrentLanguage { get; set; } 

        public DelegateCommand<EmptyCommandParameter> DeleteItemCommand { get; private set; }

        /// <summary>
        /// Коллекция элементов сетки для текущего языка
        /// </summary>
        public ObservableCollection<TranslationGridRowModel> DocumentTranslationItems 
        {
            get { return documentTranslationItems; }
            set { documentTranslationItems = value; }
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

        public string Header
        {
            get
            {
                return header;
            }

            private set
            {
                // Notifies only on a real change of the string.
                if (value != header)
                {
                    header = value;
                    NotifyPropertyChanged("Header");
                }
            }
        }

        public ObservableCollection<DocumentBase> Items
        {
            get
            {
                return items;
            }

            set
            {
                if (value != items)
                {
                    items = value;
                    NotifyPropertyChanged("Items");
                }
            }
        }

        public DelegateCommand<EmptyCommandParameter> OKCommand { get; private set; }

        public string PublicationNumber 
        {
            get
            {
                // Returns null when nothing is selected.
                return 
                    (SelectedDocument != null) 
                    ? SelectedDocument.PublicationNumber.GetText(CurrentLanguage) : null;
            }

            set
            {
                // Typing into the field with no selection first creates a new document of the
                // current type and selects it; after the text is set for CurrentLanguage,
                // UpdateDefaultText refreshes the grid rows showing the same document.
                if (SelectedDocument == null) AddItemCommandOnExecute(EmptyCommandParameter.Empty);
                if (SelectedDocument != null)
                {
                    SelectedDocument.PublicationNumber.SetText(value, CurrentLanguage);
                    UpdateDefaultText();
                }
            }
        }
        /// <summary>
        /// Не выбран - null
        /// </summary>
        public DocumentBase SelectedDocument
        {
            get
            {
                return selectedDocument;
            }

            set
            {
                // On a real change the translation rows are rebuilt for the new document and
                // NotifyPropertyChanged(null) refreshes everything, which is how
                // PublicationNumber, TitleNumber and TitleText update, since they raise nothing
                // themselves.
                if (selectedDocument != value)
                {
                    selectedDocument = value;
                    FillTitleCollection();
                    NotifyPropertyChanged(null);
                }
            }
        }

        /// <summary>
        /// только для директив
        /// </summary>
        public bool ShowPublicationNumberEditor
        {
            // True only for directives; standards and specifications hide the publication number
            // editor.
            get { return DocumentType == DocumentType.Directive; }
        }

        public string TitleNumber 
        {
            get
            {
                return (SelectedDocument != null) ? SelectedDocument.TitleNumber.GetText(CurrentLanguage) : null;
            }

            set
            {
                if (SelectedDocument == null) AddItemCommandOnExecute(EmptyCommandParameter.Empty);
                if (SelectedDocument != null)
                {
                    SelectedDocument.TitleNumber.SetText(value, CurrentLanguage);
                    UpdateDefaultText();
                }
            }
        }

        public string TitleText 
        {
            get
            {
                return (SelectedDocument != null) ? SelectedDocument.TitleText.GetText(CurrentLanguage) : null;
            }

            set
            {
                if (SelectedDocument == null) AddItemCommandOnExecute(EmptyCommandParameter.Empty);
                if (SelectedDocument != null) 
                {
                    SelectedDocument.TitleText.SetText(value, CurrentLanguage);
                    UpdateDefaultText();
                }
            }
        }
        
        #endregion

        #region public methods

        public void LoadAndSetEnvironment(DocumentType documentType)
        {
            // SetHeader and LoadData both switch on DocumentType, so it is set first, and
            // selecting comes last because it needs Items. With an empty list FirstOrDefault gives
            // null, and if nothing was selected before, the setter does nothing and the grid stays
            // as it was.
            DocumentType = documentType;
            SetHeader();
            LoadData();
            SelectedDocument = Items.FirstOrDefault();
        }
        #endregion

        #region protected members
        /// <summary>
        /// вызывается при нажатии на OK или Cancel
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnFinishEditingEvent(EventArgs e)
        {
            // The delegate is copied to a local so a handler removed between the null check and
            // the call cannot cause a null invocation.
            EventHandler<EventArgs> handler = FinishEditingEvent;
            if (handler != null)
            {
                handler(this, e);
            }
        }
        #endregion

        #region private members

        private void AddItemCommandOnExecute(EmptyCommandParameter args)
        {
            // New documents start with all three constructor arguments null and are appended to
            // Items, so Items must already be loaded; an unrecognized DocumentType throws
            // InvalidOperationException before anything is added.
            DocumentBase doc = null;
            
            switch (DocumentType)
            {
                case DocumentType.Directive:
                    doc = new Directive(null, null, null);
                    break;
                case DocumentType.Standard:
                    doc = new Valrozo.ecDeclare.Model.Standard(null, null, null);
                    break;
                case DocumentType.Specification:
                    doc = new Specification(null, null, null);
                    break;
                default:
                    throw new InvalidOperationException("Unknown DocumentType value");
            }

            Items.Add(doc);
            SelectedDocument = doc;
        }
        
        private void CancelCommandOnExecute(EmptyCommandParameter args)
        {
            // Raises the finish event without saving Items to the repository.
            OnFinishEditingEvent(EventArgs.Empty);
        }        

        private void DeleteItemCommandOnExecute(EmptyCommandParameter args)
        {
            // Removes the selected document and selects the first remaining one, or null when the
            // list becomes empty.
            if (SelectedDocument != null)
            {
                Items.Remove(SelectedDocument);
                SelectedDocument = Items.FirstOrDefault();
            }
        }

        /// <summary>
        /// согласно выбранному элементу SelectedDocument
        /// </summary>
        private void FillTitleCollection()
        {
            // One row per language marked AvailableForExport, e.g. three such languages give three
            // rows; with no selection the grid is left empty.
            DocumentTranslationItems.Clear();

            foreach (Language language in Language.CreateCollection())
            {
                if (language.AvailableForExport && SelectedDocument != null) 
                {
                    DocumentTranslationItems.Add(new TranslationGridRowModel(SelectedDocument, language));
                }
            }

        }

        private void LoadData()
        {
            // Only user-defined documents are loaded, so application-defined ones are neither
            // edited nor saved here; the list is replaced rather than refilled, which raises the
            // Items notification.
            Items = new ObservableCollection<DocumentBase>(documentRepository.LoadUserDefined(DocumentType));
        }

        private void OKCommandOnExecute(EmptyCommandParameter args)
        {
            // Saves the entire Items list for the current type, then signals the host.
            documentRepository.SaveUserDefined(this.DocumentType, Items);
            OnFinishEditingEvent(EventArgs.Empty);
        }

        private void SetHeader()
        {
            // An unlisted type keeps the previous header.
            switch (DocumentType)
            {
                case DocumentType.Directive:
                    Header = DocumentsManagerModelResource.Directives;
                    return;
                case DocumentType.Standard:
                    Header = DocumentsManagerModelResource.Standards;
                    return;
                case DocumentType.Specification:
                    Header = DocumentsManagerModelResource.Specifications;
                    return;
                default:
                    return;
            }
        }

        private void UpdateDefaultText()
        {
            // Edits through the three top-level properties change the document directly, so each
            // grid row is told to re-read its value.
            foreach (TranslationGridRowModel model in DocumentTranslationItems)
            {                
                model.NotifyValuePropertyChanged();
            }        
        }


        #endregion

        #region private fields

        ObservableCollection<TranslationGridRowModel> documentTranslationItems;

        private DocumentType documentType;

        private string header;

        private ObservableCollection<DocumentBase> items;

        private DocumentBase selectedDocument;

        #endregion

    }
}
