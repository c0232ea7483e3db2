/*
 * Backs the identification tab, which edits the text fields, declaration type and product picture
 * of the declaration that the repository returns. The text properties read and write the entry in
 * CurrentLanguage, and every member tolerates a missing declaration. LoadAndSetData runs in the
 * constructor and again whenever the user session reports a project change. On each run it
 * replaces the cached declaration and identification and rebuilds the picture preview. The select
 * and clear commands change the preview and the declaration's ProductImage FileName and Status
 * together, then refresh whether Clear can run.
 */
namespace Valrozo.ecDeclare.Core.Wpf
{
    using System;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.Linq;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;

    using Valrozo.ecDeclare.Core.Wpf.Source.Views.DataInput.Identification;
    using Valrozo.ecDeclare.Infrastructure;
    using Valrozo.ecDeclare.Model;
    using Valrozo.Infrastructure;
    using Valrozo.Infrastructure.UI.Wpf;

    using Microsoft.Practices.Prism.Commands;

    public class IdenficationViewModel : ViewModelBase
    {
        /// <summary>
        /// Cached from the repository by LoadAndSetData and replaced on every project change. It is
        /// null when no declaration is open.
        /// </summary>
        private Declaration declaration;

        private IDeclarationRepository declarationRepository;

        /// <summary>
        /// Taken from the declaration in the same step. Each text property uses a null here to mean
        /// "nothing to edit": getters return an empty string and setters do nothing.
        /// </summary>
        private Identification identification;

        private IOpenFileService openFileService;

        /// <summary>
        /// Backing field for the preview only. Which file is attached, if any, is tracked in the
        /// declaration's ProductImage.
        /// </summary>
        private ImageSource productImageSource;

        public IdenficationViewModel(
            IUserSession userSession,
            IDeclarationRepository declarationRepository,
            IOpenFileService openFileService)
        {
            if (userSession == null)
            {
                throw new ArgumentNullException("userSession", "userSession is null.");
            }

            if (declarationRepository == null)
            {
                throw new ArgumentNullException("declarationRepository", "declarationRepository is null.");
            }

            if (openFileService == null)
            {
                throw new ArgumentNullException("openFileService", "openFileService is null.");
            }

            this.declarationRepository = declarationRepository;

            // The handler is attached before the first load, so every later project change reloads
            // the same instance.
            userSession.CurrentProjectChanged += this.UserSession_CurrentProjectChanged;
            this.openFileService = openFileService;

            // All text properties read and write the translation for this code, starting with the
            // original language.
            this.CurrentLanguage = TranslatableText.OriginalLanguageCode;

            // Loads before the commands exist. LoadAndSetData only raises property changes and
            // never touches the commands.
            this.LoadAndSetData();

            this.SelectProductImageCommand = new DelegateCommand<EmptyCommandParameter>(this.SelectProductImageCommandOnExecute);
            this.ClearProductImageCommand = new DelegateCommand<EmptyCommandParameter>(
                this.ClearProductImageCommandOnExecute,
                this.ClearProductImageCommandOnCanExecute);
        }

        public DelegateCommand<EmptyCommandParameter> ClearProductImageCommand { get; private set; }

        public string CommercialName
        {
            get
            {
                if (this.identification == null)
                {
                    return string.Empty;
                }

                // Each multilingual field is read in the current language, so the same property
                // shows different text after CurrentLanguage changes.
                return this.identification.CommercialName.GetText(this.CurrentLanguage);
            }

            set
            {
                if (this.identification == null)
                {
                    return;
                }

                this.identification.CommercialName.SetText(value, this.CurrentLanguage);
                this.NotifyPropertyChanged("CommercialName");
            }
        }

        /// <summary>
        /// A plain auto-property, so changing it raises no notification. Bindings show the new
        /// language's text only after some other property-change event.
        /// </summary>
        public string CurrentLanguage { get; set; }

        public ReadOnlyCollection<DeclarationTypeViewModel> DeclarationTypeCollection { get; private set; }

        public string Description
        {
            get
            {
                if (this.identification == null)
                {
                    return string.Empty;
                }

                return this.identification.Description.GetText(this.CurrentLanguage);
            }

            set
            {
                if (this.identification == null)
                {
                    return;
                }

                this.identification.Description.SetText(value, this.CurrentLanguage);
                this.NotifyPropertyChanged("Description");
            }
        }

        public string Function
        {
            get
            {
                if (this.identification == null)
                {
                    return string.Empty;
                }

                return this.identification.Function.GetText(this.CurrentLanguage);
            }

            set
            {
                if (this.identification == null)
                {
                    return;
                }

                this.identification.Function.SetText(value, this.CurrentLanguage);
                this.NotifyPropertyChanged("Function");
            }
        }

        public string GenericName
        {
            get
            {
                if (this.identification == null)
                {
                    return string.Empty;
                }

                return this.identification.GenericName.GetText(this.CurrentLanguage);
            }

            set
            {
                if (this.identification == null)
                {
                    return;
                }

                this.identification.GenericName.SetText(value, this.CurrentLanguage);
                this.NotifyPropertyChanged("GenericName");
            }
        }

        public string HeaderInfo
        {
            get
            {
                return IdentificationViewModelResource.IndentificationTabHeading;
            }
        }

        public string Model
        {
            get
            {
                if (this.identification == null)
                {
                    return string.Empty;
                }

                return this.identification.Model.GetText(this.CurrentLanguage);
            }

            set
            {
                if (this.identification == null)
                {
                    return;
                }

                this.identification.Model.SetText(value, this.CurrentLanguage);
                this.NotifyPropertyChanged("Model");
            }
        }

        public ImageSource ProductImageSource
        {
            get
            {
                return this.productImageSource;
            }

            set
            {
                // Raises the notification only when the reference changes. Setting null twice in a
                // row raises nothing the second time.
                if (this.productImageSource != value)
                {
                    this.productImageSource = value;
                    this.NotifyPropertyChanged("ProductImageSource");
                }
            }
        }

        public DelegateCommand<EmptyCommandParameter> SelectProductImageCommand { get; private set; }

        public DeclarationTypeViewModel SelectedDeclarationType
        {
            get
            {
                if (this.declaration == null)
                {
                    return null;
                }

                // Maps the stored enum value back to its matching DeclarationTypeViewModel.
                // SingleOrDefault yields null if no entry matches and throws if more than one
                // does.
                return DeclarationTypeViewModel.GetValues()
                    .SingleOrDefault(x => x.DeclarationType == this.declaration.DeclarationType);
            }

            set
            {
                if (this.declaration == null)
                {
                    return;
                }

                // The view model wrapper is not stored; only its enum value is written into the
                // declaration.
                this.declaration.DeclarationType = value.DeclarationType;
                this.NotifyPropertyChanged("SelectedDeclarationType");
            }
        }

        public string Serialnumber
        {
            get
            {
                if (this.identification == null)
                {
                    return string.Empty;
                }

                return this.identification.Serialnumber.GetText(this.CurrentLanguage);
            }

            set
            {
                if (this.identification == null)
                {
                    return;
                }

                this.identification.Serialnumber.SetText(value, this.CurrentLanguage);
                this.NotifyPropertyChanged("Serialnumber");
            }
        }

        public string Type
        {
            get
            {
                if (this.identification == null)
                {
                    return string.Empty;
                }

                return this.identification.Type.GetText(this.CurrentLanguage);
            }

            set
            {
                if (this.identification == null)
                {
                    return;
                }

                this.identification.Type.SetText(value, this.CurrentLanguage);
                this.NotifyPropertyChanged("Type");
            }
        }

        /// <summary>
        /// The caller's callback sets the source (a URI or a stream) between BeginInit and EndInit.
        /// EndInit then decodes the image at a width of 250 pixels, and WPF scales the height to
        /// keep the aspect ratio. Decoding errors come out of EndInit, which is why both callers
        /// wrap this in try/catch.
        /// </summary>
        private static BitmapImage CreateImageSource(Action<BitmapImage> setImageSourceCallback)
        {
            BitmapImage result = new BitmapImage();
            result.BeginInit();
            setImageSourceCallback(result);
            result.DecodePixelWidth = 250;
            result.EndInit();

            return result;
        }

        private bool ClearProductImageCommandOnCanExecute(EmptyCommandParameter args)
        {
            // The only condition for Clear is that a preview is showing, whatever the stored
            // status is.
            return this.ProductImageSource != null;
        }

        /// <summary>
        /// Clearing depends on where the picture came from: a freshly picked file (FileNameAssigned) simply goes
        /// back to NotAssigned and forgets its path, while a picture stored with the declaration (SavedInProjectFile)
        /// is marked SetToBeRemovedFromProjectFileWhenSaving so the stored copy can be told apart from "never had one".
        /// </summary>
        private void ClearProductImageCommandOnExecute(EmptyCommandParameter args)
        {
            // Re-checks the condition so a direct call with no preview changes nothing but the
            // command refresh. A status other than the two handled below is left as it is.
            if (this.ClearProductImageCommandOnCanExecute(args))
            {
                this.ProductImageSource = null;

                if (this.declaration.ProductImage.Status.Equals(AttachedImageStatusEnum.FileNameAssigned))
                {
                    this.declaration.ProductImage.Status = AttachedImageStatusEnum.NotAssigned;
                    this.declaration.ProductImage.FileName = null;
                }
                else if (this.declaration.ProductImage.Status.Equals(AttachedImageStatusEnum.SavedInProjectFile))
                {
                    this.declaration.ProductImage.Status = AttachedImageStatusEnum.SetToBeRemovedFromProjectFileWhenSaving;
                }
            }

            // Clear's availability depends on ProductImageSource, so WPF must be told to query
            // CanExecute again.
            this.UpdateCommandStatus();
        }

        private void LoadAndSetData()
        {
            this.declaration = this.declarationRepository.GetDeclaration();
            this.identification = this.declaration != null ? this.declaration.Identification : null;

            // Rebuilt on every load from the full list of declaration types, independent of the
            // loaded declaration.
            this.DeclarationTypeCollection =
                new ReadOnlyCollection<DeclarationTypeViewModel>(DeclarationTypeViewModel.GetValues().ToArray());

            // Cleared first, so a picture from the previous project never stays visible after a
            // reload.
            this.ProductImageSource = null;

            // Only a picture stored with the declaration is loaded here; a FileNameAssigned picture chosen
            // earlier is not shown again after a reload.
            if (this.declaration != null && this.declaration.ProductImage.Status.Equals(AttachedImageStatusEnum.SavedInProjectFile))
            {
                try
                {
                    // The stream is disposed as soon as this block ends.
                    using (var productImageStream = this.declarationRepository.GetProductImage())
                    {
                        this.ProductImageSource = CreateImageSource(
                            bitmapImage =>
                                {
                                    // OnLoad makes EndInit read the whole stream into memory.
                                    // Without it, the bitmap would try to read the stream after
                                    // the using block had disposed it.
                                    bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                                    bitmapImage.StreamSource = productImageStream;
                                });
                    }
                }
                catch
                {
                    this.ProductImageSource = null;
                    // A stored picture that cannot be decoded is marked for removal. The next save
                    // then drops it instead of keeping an unreadable attachment.
                    this.declaration.ProductImage.Status = AttachedImageStatusEnum.SetToBeRemovedFromProjectFileWhenSaving;
                }
            }
            
            // Passes null as the property name, the INotifyPropertyChanged convention for "all
            // properties changed". This refreshes every text field and the declaration type after
            // the declaration is replaced.
            this.NotifyPropertyChanged(null);
        }
        
        private void SelectProductImageCommandOnExecute(EmptyCommandParameter args)
        {
            bool? selection = this.ShowFileDialogForImageSelection();
            // Proceeds only when the dialog returned true (not false or null) and the chosen path
            // still exists on disk.
            if ((selection.HasValue) && (selection.Value) && File.Exists(this.openFileService.FileName))
            {
                try
                {
                    this.ProductImageSource =
                        CreateImageSource(bitmapImage => bitmapImage.UriSource = new Uri(this.openFileService.FileName));
                }
                catch
                {
                    this.ProductImageSource = null;
                }

                // These two lines run even when decoding failed. In that case the path is recorded
                // as FileNameAssigned while the preview stays null.
                this.declaration.ProductImage.FileName = this.openFileService.FileName;
                this.declaration.ProductImage.Status = AttachedImageStatusEnum.FileNameAssigned;
            }

            this.UpdateCommandStatus();
        }

        private bool? ShowFileDialogForImageSelection()
        {
            // The dialog is reconfigured on every call: it starts in the user's documents folder
            // and filters to JPG and PNG files, with a localized label.
            this.openFileService.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            this.openFileService.Filter =
                string.Format("{0} (*.JPG;*.PNG)|*.JPG;*.PNG", IdentificationViewModelResource.ImagesFilter);

            return this.openFileService.ShowDialog(null);
        }

        private void UpdateCommandStatus()
        {
            this.ClearProductImageCommand.RaiseCanExecuteChanged();
        }

        private void UserSession_CurrentProjectChanged(object sender, CurrentProjectChangedEventArgs e)
        {
            this.LoadAndSetData();
        }
    }
}
