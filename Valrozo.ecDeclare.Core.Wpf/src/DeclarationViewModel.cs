/*
 * Backs the declaration editing view: signing date and place, who signs, who is responsible for
 * the technical dossier, and two attached images (signature and business logo). The text and
 * choice properties read and write straight through to the Declaration from the repository, and
 * drop writes while none is loaded. The Select commands open a file dialog, build a preview and
 * record the chosen file on the declaration. The Clear commands drop the preview and change the
 * attached image's Status. UpdateCommandStatus has to run after any change to the image previews
 * so the Clear buttons enable and disable correctly.
 */
using System;
using System.Linq;
using Valrozo.ecDeclare.Model;
using Valrozo.Infrastructure;
using Valrozo.Infrastructure.UI.Wpf;
using Microsoft.Practices.Prism.Commands;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Unity;
using Unity.Injection;
using Unity.Lifetime;
using Unity.Resolution;
using Valrozo.ecDeclare.Infrastructure;

namespace Valrozo.ecDeclare.Core.Wpf
{
    public class DeclarationViewModel : ViewModelBase
    {
        /// <summary>
        /// Preview images only. Whether an attached image is kept, replaced or removed is tracked
        /// separately by the Status of the matching image on the declaration.
        /// </summary>
        private ImageSource businessLogoImageSource;
        /// <summary>
        /// Null whenever the repository returns no declaration. Every property checks it: while it
        /// is null, setters do nothing and getters return a default.
        /// </summary>
        private Declaration declaration;
        private IDeclarationRepository declarationRepository;
        private IOpenFileService openFileService;
        private ImageSource signatureImageSource;
        private ObservableCollection<PersonSigning> whoIsPersonSigning;
        private ObservableCollection<ResponsibleTechnicalDossier> whoIsResposibleTechnicalDossier;

        public DeclarationViewModel(IUserSession userSession, IDeclarationRepository declarationRepository, IOpenFileService openFileService)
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
            this.openFileService = openFileService;

            userSession.CurrentProjectChanged += UserSession_CurrentProjectChanged;

            // Runs before the commands are created, so LoadAndSetData must not call
            // UpdateCommandStatus; the commands would still be null here.
            LoadAndSetData();

            SelectSignatureImageCommand = new DelegateCommand<EmptyCommandParameter>(SelectSignatureImageCommandOnExecute);
            ClearSignatureImageCommand = new DelegateCommand<EmptyCommandParameter>(ClearSignatureImageCommandOnExecute, ClearSignatureImageCommandOnCanExecute);

            SelectBusinessLogoImageCommand = new DelegateCommand<EmptyCommandParameter>(SelectBusinessLogoImageCommandOnExecute);
            ClearBusinessLogoImageCommand = new DelegateCommand<EmptyCommandParameter>(ClearBusinessLogoImageCommandOnExecute, ClearBusinessLogoImageCommandOnCanExecute);
        }

        public ImageSource BusinessLogoImageSource
        {
            get { return businessLogoImageSource; }
            set
            {
                // The reference check skips the notification when the same instance is assigned
                // again, for example null over null on a reload.
                if (businessLogoImageSource != value)
                {
                    businessLogoImageSource = value;

                    NotifyPropertyChanged("BusinessLogoImageSource");
                }
            }
        }

        public DelegateCommand<EmptyCommandParameter> ClearBusinessLogoImageCommand { get; private set; }

        public DelegateCommand<EmptyCommandParameter> ClearSignatureImageCommand { get; private set; }

        public DateTime DateOfSigning
        {
            get
            {
                if (declaration == null)
                {
                    // With no declaration loaded the editor shows the current date, and any edit
                    // to it is dropped by the setter below.
                    return DateTime.Now;
                }

                return declaration.DateOfSigning;
            }

            set
            {
                if (declaration == null)
                {
                    return;
                }

                declaration.DateOfSigning = value;

                // Notifies even when the new date equals the stored one.
                NotifyPropertyChanged("DateOfSigning");
            }
        }

        public string HeaderInfo
        {
            get { return Source.Views.DataInput.Declaration.DeclarationViewModelResource.Declaration; }
        }

        public string PlaceOfSigning
        {
            get
            {
                if (declaration == null)
                {
                    return null;
                }

                return declaration.PlaceOfSigning;
            }

            set
            {
                if (declaration == null)
                {
                    return;
                }

                declaration.PlaceOfSigning = value;

                NotifyPropertyChanged("PlaceOfSigning");
            }
        }

        public DelegateCommand<EmptyCommandParameter> SelectBusinessLogoImageCommand { get; private set; }

        public DelegateCommand<EmptyCommandParameter> SelectSignatureImageCommand { get; private set; }

        public PersonSigning SelectedWhoIsPersonSigning
        {
            get
            {
                if (declaration == null)
                {
                    return null;
                }

                // The declaration stores only a stakeholder type, so this maps it back to the
                // matching option. It yields null when no option matches and throws if two options
                // share the type.
                return PersonSigning.GetValues().SingleOrDefault(x => x.StakeholderType == declaration.WhoIsSigning);
            }

            set
            {
                if (declaration == null)
                {
                    return;
                }

                // Only the StakeholderType is kept, so the getter later returns the instance from
                // GetValues that has this type, not necessarily the object that was assigned.
                declaration.WhoIsSigning = value.StakeholderType;

                NotifyPropertyChanged("SelectedWhoIsPersonSigning");
            }
        }

        public ResponsibleTechnicalDossier SelectedWhoIsResposibleTechnicalDossier
        {
            get
            {
                if (declaration == null)
                {
                    return null;
                }

                return ResponsibleTechnicalDossier.GetValues().SingleOrDefault(x => x.StakeholderType == declaration.WhoIsResonsibleTechnicalDossier);
            }

            set
            {
                if (declaration == null)
                {
                    return;
                }

                // Only the stakeholder type is stored on the declaration, as for the person
                // signing.
                declaration.WhoIsResonsibleTechnicalDossier = value.StakeholderType;

                NotifyPropertyChanged("SelectedWhoIsResposibleTechnicalDossier");
            }
        }

        public ImageSource SignatureImageSource
        {
            get { return signatureImageSource; }
            set
            {
                if (signatureImageSource != value)
                {
                    signatureImageSource = value;

                    NotifyPropertyChanged("SignatureImageSource");
                }
            }
        }

        public ObservableCollection<PersonSigning> WhoIsPersonSigning
        {
            get { return whoIsPersonSigning; }
            set
            {
                whoIsPersonSigning = value;
                NotifyPropertyChanged("WhoIsPersonSigning");
            }
        }

        public ObservableCollection<ResponsibleTechnicalDossier> WhoIsResposibleTechnicalDossier
        {
            get { return whoIsResposibleTechnicalDossier; }
            set
            {
                whoIsResposibleTechnicalDossier = value;
                NotifyPropertyChanged("WhoIsResposibleTechnicalDossier");
            }
        }

        /// <summary>
        /// The callback sets the image source between BeginInit and EndInit. WPF only accepts
        /// BitmapImage settings inside that window, and EndInit performs the actual load, so
        /// decoding errors surface here and reach the callers' catch blocks.
        /// </summary>
        private static BitmapImage CreateImageSource(Action<BitmapImage> setImageSourceCallback)
        {
            var tmpBitmapImage = new BitmapImage();
            tmpBitmapImage.BeginInit();

            setImageSourceCallback(tmpBitmapImage);

            // Decodes to 250 pixels wide. With only the width set, WPF scales the height to keep
            // the aspect ratio, so a 1000×400 file becomes a 250×100 preview.
            tmpBitmapImage.DecodePixelWidth = 250;

            tmpBitmapImage.EndInit();

            return tmpBitmapImage;
        }

        private bool ClearBusinessLogoImageCommandOnCanExecute(EmptyCommandParameter args)
        {
            return (BusinessLogoImageSource != null);
        }

        /// <summary>
        /// Clearing a freshly picked file returns the image to NotAssigned and drops
        /// the file name. Clearing one loaded from the repository marks it
        /// SetToBeRemovedFromProjectFileWhenSaving instead. Any other status is left alone.
        /// </summary>
        private void ClearBusinessLogoImageCommandOnExecute(EmptyCommandParameter args)
        {
            // Re-checked because a command's Execute can be invoked without first asking
            // CanExecute. A non-null preview also implies a loaded declaration, since only
            // LoadAndSetData and the Select command set one, and both require it.
            if (ClearBusinessLogoImageCommandOnCanExecute(args))
            {
                BusinessLogoImageSource = null;

                if (declaration.BusinessLogo.Status == AttachedImageStatusEnum.FileNameAssigned)
                {
                    declaration.BusinessLogo.Status = AttachedImageStatusEnum.NotAssigned;
                    declaration.BusinessLogo.FileName = null;
                }
                else if (declaration.BusinessLogo.Status == AttachedImageStatusEnum.SavedInProjectFile)
                {
                    declaration.BusinessLogo.Status = AttachedImageStatusEnum.SetToBeRemovedFromProjectFileWhenSaving;
                }
            }

            UpdateCommandStatus();
        }

        private bool ClearSignatureImageCommandOnCanExecute(EmptyCommandParameter args)
        {
            return (SignatureImageSource != null);
        }

        /// <summary>
        /// Same status rules as clearing the business logo: FileNameAssigned becomes
        /// NotAssigned, and SavedInProjectFile becomes SetToBeRemovedFromProjectFileWhenSaving.
        /// </summary>
        private void ClearSignatureImageCommandOnExecute(EmptyCommandParameter args)
        {
            if (ClearSignatureImageCommandOnCanExecute(args))
            {
                SignatureImageSource = null;

                if (declaration.Signature.Status == AttachedImageStatusEnum.FileNameAssigned)
                {
                    declaration.Signature.Status = AttachedImageStatusEnum.NotAssigned;
                    declaration.Signature.FileName = null;
                }
                else if (declaration.Signature.Status == AttachedImageStatusEnum.SavedInProjectFile)
                {
                    declaration.Signature.Status = AttachedImageStatusEnum.SetToBeRemovedFromProjectFileWhenSaving;
                }
            }

            UpdateCommandStatus();
        }

        /// <summary>
        /// Rebuilds all state from the repository. Images are loaded only when their status is
        /// SavedInProjectFile.
        /// </summary>
        private void LoadAndSetData()
        {
            // Replaces the previous project's declaration. The image previews below are reset
            // explicitly so nothing from the old project survives.
            declaration = declarationRepository.GetDeclaration();

            // Fresh option collections are built on every load, so the selection getters compare
            // by StakeholderType rather than by instance.
            WhoIsPersonSigning = new ObservableCollection<PersonSigning>(PersonSigning.GetValues());
            WhoIsResposibleTechnicalDossier = new ObservableCollection<ResponsibleTechnicalDossier>(ResponsibleTechnicalDossier.GetValues());

            // Cleared before the load attempt, so a missing or unreadable image leaves no preview
            // instead of the previous project's one.
            SignatureImageSource = null;

            if ((declaration != null) && (declaration.Signature.Status == AttachedImageStatusEnum.SavedInProjectFile))
            {
                try
                {
                    using (var signatureImageStream = declarationRepository.GetSignatureImage())
                    {
                        SignatureImageSource = CreateImageSource(bitmapImage =>
                        {
                            // OnLoad reads the whole stream during EndInit. That is required
                            // because the using block disposes the stream right after
                            // CreateImageSource returns, and a lazy read would then hit a closed
                            // stream.
                            bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                            bitmapImage.StreamSource = signatureImageStream;
                        });
                    }
                }
                catch
                {
                    // If the stored image cannot be read, it is marked for removal so later
                    // loads stop trying it.
                    SignatureImageSource = null;
                    declaration.Signature.Status = AttachedImageStatusEnum.SetToBeRemovedFromProjectFileWhenSaving;
                }
            }

            BusinessLogoImageSource = null;
            if ((declaration != null) && (declaration.BusinessLogo.Status == AttachedImageStatusEnum.SavedInProjectFile))
            {
                try
                {
                    using (var businessLogoImageStream = declarationRepository.GetBusinessLogoImage())
                    {
                        // The same OnLoad rule applies: the logo stream is disposed as soon as
                        // this call returns.
                        BusinessLogoImageSource = CreateImageSource(bitmapImage =>
                        {
                            bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                            bitmapImage.StreamSource = businessLogoImageStream;
                        });
                    }
                }
                catch
                {
                    BusinessLogoImageSource = null;
                    declaration.BusinessLogo.Status = AttachedImageStatusEnum.SetToBeRemovedFromProjectFileWhenSaving;
                }
            }

            // Raised once after every field has been reset. A null property name in
            // PropertyChanged is read by WPF as a change to every property.
            NotifyPropertyChanged(null);
        }

        private void SelectBusinessLogoImageCommandOnExecute(EmptyCommandParameter args)
        {
            // Without a declaration there is nowhere to record the file, so the dialog is never
            // shown.
            if (declaration == null)
            {
                return;
            }

            var showResult = ShowFileDialogForImageSelection();
            // The dialog result is a nullable bool, and only an explicit true means a file was
            // confirmed. File.Exists guards against a name that no longer points to a file.
            if (showResult == true && File.Exists(openFileService.FileName))
            {
                try
                {
                    BusinessLogoImageSource = CreateImageSource(bitmapImage =>
                            {
                                bitmapImage.UriSource = new Uri(openFileService.FileName);
                            }
                        );
                }
                catch
                {
                    // A file that cannot be decoded leaves no preview, so the Clear command is
                    // disabled for it.
                    BusinessLogoImageSource = null;
                }

                // The file name and status are recorded even when the preview failed, so the
                // chosen file stays assigned to the declaration.
                declaration.BusinessLogo.FileName = openFileService.FileName;
                declaration.BusinessLogo.Status = AttachedImageStatusEnum.FileNameAssigned;
            }

            UpdateCommandStatus();
        }

        private void SelectSignatureImageCommandOnExecute(EmptyCommandParameter args)
        {
            if (declaration == null)
            {
                return;
            }

            var showResult = ShowFileDialogForImageSelection();
            if (showResult == true && File.Exists(openFileService.FileName))
            {
                try
                {
                    SignatureImageSource = CreateImageSource(bitmapImage =>
                        {
                            bitmapImage.UriSource = new Uri(openFileService.FileName);
                        }
                    );
                }
                catch
                {
                    // As for the logo, a failed preview still leaves the file assigned below.
                    SignatureImageSource = null;
                }

                declaration.Signature.FileName = openFileService.FileName;
                declaration.Signature.Status = AttachedImageStatusEnum.FileNameAssigned;
            }

            UpdateCommandStatus();
        }

        private bool? ShowFileDialogForImageSelection()
        {
            // The dialog starts in the user's Documents folder on every call, not in the folder
            // last used.
            openFileService.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            // If the localized ImagesFilter text were "Images", the filter would read "Images
            // (*.JPG;*.PNG)|*.JPG;*.PNG": display text, a bar, then the patterns.
            openFileService.Filter = string.Format("{0} (*.JPG;*.PNG)|*.JPG;*.PNG", Source.Views.DataInput.Declaration.DeclarationViewModelResource.ImagesFilter);

            return openFileService.ShowDialog(null);
        }

        private void UpdateCommandStatus()
        {
            // Makes the Clear buttons re-query CanExecute, which depends on whether each preview
            // is null.
            ClearSignatureImageCommand.RaiseCanExecuteChanged();
            ClearBusinessLogoImageCommand.RaiseCanExecuteChanged();
        }

        private void UserSession_CurrentProjectChanged(object sender, CurrentProjectChangedEventArgs e)
        {
            // A reload can add or remove previews, so the Clear commands are refreshed afterwards.
            // This is the step the constructor has to skip.
            LoadAndSetData();

            UpdateCommandStatus();
        }
    }
}
