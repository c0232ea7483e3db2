/*
 * Wraps one Stakeholder for binding. The constructor picks titles, help texts and flags from the
 * stakeholder's type. The text properties read and write the model's translatable fields in
 * CurrentLanguage and raise a change notification for each property. Two commands are exposed: one
 * starts an external process for a given string, and the other shows a manager dialog resolved
 * from the Unity container and copies the chosen stakeholder's fields into the wrapped one. The
 * type-dependent flags set in the constructor decide which fields that copy touches.
 */
using System;
using Microsoft.Practices.Prism.Commands;
using Unity;
using Unity.Injection;
using Unity.Lifetime;
using Unity.Resolution;
using Valrozo.ecDeclare.Model;
using Valrozo.Infrastructure;
using Valrozo.Infrastructure.UI.Wpf;
using Valrozo.ecDeclare.Core.Wpf.Source.Views.DataInput.StakeHolders;

namespace Valrozo.ecDeclare.Core.Wpf
{
    public class StakeholderViewModel : ViewModelBase
    {
        #region Fields

        /// <summary>
        /// Used only to resolve the stakeholder manager window when the ShowStakeholderManager
        /// command runs.
        /// </summary>
        private IUnityContainer container;

        #endregion

        #region Constructor

        /// <summary>
        ///     Creates an instance of <see cref="Valrozo.ecDeclare.Core.Wpf.StakeholderViewModel" />.
        /// </summary>
        public StakeholderViewModel(Stakeholder stakeHolder, IUnityContainer container)
        {
            // The container is checked before the stakeholder, so if both are null the exception
            // names the container.
            if (container == null)
            {
                throw new ArgumentNullException("container", "container is null.");
            }

            if (stakeHolder == null)
            {
                throw new ArgumentNullException("stakeHolder", "stakeHolder is null.");
            }

            this.container = container;

            // Each type sets a different mix of flags. For example, NotifiedBodyTypeExamination
            // shows both an identification number and a certificate number but no person data,
            // NotifiedBodyQualitySystem shows only the identification number, and the
            // Manufacturer, AuthorizedRepresentative and TechnicalDossierReponsiblePerson types
            // show person data and no numbers.
            switch (stakeHolder.StakeHolderType)
            {
                case StakeHolderType.Manufacturer:
                    this.ShortTitle = StakeHoldersViewModelResource.ManufacturerShortTitle;
                    this.Title = StakeHoldersViewModelResource.ManufacturerTitle;
                    this.StakeHolder = stakeHolder;
                    this.HasIdentificationNumber = false;
                    this.HasCertificatenNumber = false;
                    this.HasPersonData = true;
                    // This forces the stored flag on for a manufacturer and raises IsActive's
                    // change notification. Because CanChangeIsActive is false here, the
                    // double-click toggle in ManufacturerView skips this stakeholder, so it stays
                    // active.
                    this.IsActive = true;
                    this.CanChangeIsActive = false;
                    this.ShowManufacturerToolTip = true;
                    this.ExpanderBodyHelpText = StakeholderViewModelResource.ManufacturerExpanderBodyHelpText;
                    break;

                // This type and the types below leave IsActive as stored in the model and allow
                // the user to change it, with a type-specific explanatory text.
                case StakeHolderType.AuthorizedRepresentative:
                    this.ShortTitle = StakeHoldersViewModelResource.AuthorizedRepresentativeShortTitle;
                    this.Title = StakeHoldersViewModelResource.AuthorizedRepresentativeTitle;
                    this.StakeHolder = stakeHolder;
                    this.HasIdentificationNumber = false;
                    this.HasCertificatenNumber = false;
                    this.HasPersonData = true;
                    this.CanChangeIsActive = true;
                    this.ShowAuthorizedRepresentativeToolTip = true;
                    this.ExpanderBodyHelpText = StakeholderViewModelResource.AuthorizeRepresentativeExpanderBodyHelpText;
                    this.ChangeIsActiveText = StakeholderViewModelResource.AuthorizedRepresentativeChangeIsActiveText;
                    break;

                case StakeHolderType.NotifiedBodyTypeExamination:
                    this.ShortTitle = StakeHoldersViewModelResource.NotifiedBodyTypeExaminationShortTitle;
                    this.Title = StakeHoldersViewModelResource.NotifiedBodyTypeExaminationTitle;
                    this.StakeHolder = stakeHolder;
                    this.HasIdentificationNumber = true;
                    this.HasCertificatenNumber = true;
                    this.HasPersonData = false;
                    this.CanChangeIsActive = true;
                    this.ExpanderBodyHelpText = StakeholderViewModelResource.NotifiedBodyTypeExaminationExpanderBodyHelpText;
                    this.ShowNotifiedBodyTypeExaminationToolTip = true;
                    this.ChangeIsActiveText = StakeholderViewModelResource.NoBoTypeExaminationChangeIsActiveText;
                    break;

                case StakeHolderType.NotifiedBodyQualitySystem:
                    this.ShortTitle = StakeHoldersViewModelResource.NotifiedBodyQualitySystemShortTitle;
                    this.Title = StakeHoldersViewModelResource.NotifiedBodyQualitySystemTitel;
                    this.StakeHolder = stakeHolder;
                    this.HasIdentificationNumber = true;
                    this.HasCertificatenNumber = false;
                    this.HasPersonData = false;
                    this.CanChangeIsActive = true;
                    this.ExpanderBodyHelpText = StakeholderViewModelResource.NotifiedBodyQualitySystemExpanderBodyHelpText;
                    this.ShowNotifiedBodyQualitySystemToolTip = true;
                    this.ChangeIsActiveText = StakeholderViewModelResource.NoBoTypeQualityChangeIsActiveText;
                    break;

                case StakeHolderType.TechnicalDossierReponsiblePerson:
                    this.ShortTitle = StakeHoldersViewModelResource.TechnicalDossierReponsiblePersonShortTitle;
                    this.Title = StakeHoldersViewModelResource.TechnicalDossierReponsiblePersonTitle;
                    this.StakeHolder = stakeHolder;
                    this.HasIdentificationNumber = false;
                    this.HasCertificatenNumber = false;
                    this.HasPersonData = true;
                    this.CanChangeIsActive = true;
                    this.ShowTechnicalDossierReponsiblePersonToolTip = true;
                    this.ExpanderBodyHelpText = StakeholderViewModelResource.TechnicalDossierResponsiblePersonExpanderBodyHelpText;
                    this.ChangeIsActiveText = StakeholderViewModelResource.TechnicalFilePersonChangeIsActiveText;
                    break;

                // For an unmatched type StakeHolder stays null, every flag stays false and the
                // titles stay null. The null guards in the text properties then return empty
                // strings and ignore writes.
                default:
                    break;
            }

            // This is set after the switch and before any binding reads the text properties,
            // because every getter and setter below passes it to GetText or SetText. The property
            // has a plain auto setter, so changing it later raises no notification for the text
            // properties.
            this.CurrentLanguage = TranslatableText.OriginalLanguageCode;
            // The handler is static because it needs no instance state; the bound string is the
            // whole process start target.
            this.NavigateToUrlCommand = new DelegateCommand<string>(NavigateToUrlCommandOnExecute);
            // This command needs the container stored above, which is why the container null check
            // comes first in the constructor.
            this.ShowStakeholderManager = new DelegateCommand<EmptyCommandParameter>(this.ShowStakeholderManagerOnExecute);
        }

        #endregion

        #region Constants

        /// <summary>
        ///     Gets the constant NandoSiteUrl.
        /// </summary>
        public static string NandoSiteUrl
        {
            get
            {
                return @"http://ec.europa.eu/enterprise/newapproach/nando/";
            }
        }

        #endregion

        #region Properties

        /// <summary>
        ///     Gets or sets the adress.
        /// </summary>
        public string Address
        {
            get
            {
                // The guard covers the unmatched-type case, where StakeHolder was never assigned.
                if (this.StakeHolder == null)
                {
                    return string.Empty;
                }

                // This returns the address text for CurrentLanguage from the stakeholder's
                // translatable field.
                return this.StakeHolder.Address.GetText(this.CurrentLanguage);
            }

            set
            {
                if (this.StakeHolder == null)
                {
                    return;
                }

                // This writes only the CurrentLanguage entry of the translatable address and then
                // notifies only "Address", so other bound properties are not refreshed.
                this.StakeHolder.Address.SetText(value, this.CurrentLanguage);
                this.NotifyPropertyChanged("Address");
            }
        }

        /// <summary>
        ///     Hides or shows the IsActive checkBox.
        /// </summary>
        public bool CanChangeIsActive { get; private set; }

        /// <summary>
        ///     Gets or sets the CompanyName.
        /// </summary>
        public string CompanyName
        {
            get
            {
                if (this.StakeHolder == null)
                {
                    return string.Empty;
                }

                return this.StakeHolder.CompanyName.GetText(this.CurrentLanguage);
            }

            set
            {
                if (this.StakeHolder == null)
                {
                    return;
                }

                // Like the other text setters, this stores the value under CurrentLanguage; a
                // later change of CurrentLanguage makes the getter return that language's entry
                // instead.
                this.StakeHolder.CompanyName.SetText(value, this.CurrentLanguage);
                this.NotifyPropertyChanged("CompanyName");
            }
        }

        /// <summary>
        ///     Gets or sets the country.
        /// </summary>
        public string Country
        {
            get
            {
                if (this.StakeHolder == null)
                {
                    return string.Empty;
                }

                return this.StakeHolder.Country.GetText(this.CurrentLanguage);
            }

            set
            {
                if (this.StakeHolder == null)
                {
                    return;
                }

                this.StakeHolder.Country.SetText(value, this.CurrentLanguage);
                this.NotifyPropertyChanged("Country");
            }
        }

        /// <summary>
        ///     Gets or sets the language abbreviation that should be used.
        /// </summary>
        public string CurrentLanguage { get; set; }

        /// <summary>
        ///     Gets or sets the declaration.
        /// </summary>
        public Declaration Declaration { get; set; }

        /// <summary>
        ///     Gets the description.
        /// </summary>
        public string Description { get; private set; }

        /// <summary>
        ///     Gets the changeIsActiveText.
        /// </summary>
        public string ChangeIsActiveText { get; private set; }

        /// <summary>
        ///     Gets the ExpanderBodyHelpText.
        /// </summary>
        public string ExpanderBodyHelpText { get; private set; }

        /// <summary>
        ///     Gets a value indicating whether the stakeholder has a certificate number.
        /// </summary>
        public bool HasCertificatenNumber { get; private set; }

        /// <summary>
        ///     Gets a value indicating whether the stakeholder has an identification number.
        /// </summary>
        public bool HasIdentificationNumber { get; private set; }

        /// <summary>
        ///     Gets or sets the value that indicates whether the person is used or not.
        /// </summary>
        public bool HasPersonData { get; private set; }

        /// <summary>
        ///     Gets or sets the value that indicates whether the stakeholder is used or not.
        /// </summary>
        public bool IsActive
        {
            get
            {
                // Unlike the text properties this has no null guard; it reads and writes the
                // model's flag directly.
                return this.StakeHolder.IsActive;
            }

            set
            {
                // The change notification follows the write, so bindings reread the updated model
                // value.
                this.StakeHolder.IsActive = value;
                this.NotifyPropertyChanged("IsActive");
            }
        }

        /// <summary>
        ///     Gets or sets the Name.
        /// </summary>
        public string Name
        {
            get
            {
                if (this.StakeHolder == null)
                {
                    return string.Empty;
                }

                return this.StakeHolder.Name.GetText(this.CurrentLanguage);
            }

            set
            {
                if (this.StakeHolder == null)
                {
                    return;
                }

                // This uses the same pattern as Address: write the value for CurrentLanguage, then
                // notify for this one property.
                this.StakeHolder.Name.SetText(value, this.CurrentLanguage);
                this.NotifyPropertyChanged("Name");
            }
        }
        /// <summary>
        ///     Gets the NavigateToUrlCommand.
        /// </summary>
        public DelegateCommand<string> NavigateToUrlCommand { get; private set; }

        /// <summary>
        ///     Gets or sets the position.
        /// </summary>
        public string Position
        {
            get
            {
                if (this.StakeHolder == null)
                {
                    return string.Empty;
                }

                return this.StakeHolder.Position.GetText(this.CurrentLanguage);
            }

            set
            {
                if (this.StakeHolder == null)
                {
                    return;
                }

                this.StakeHolder.Position.SetText(value, this.CurrentLanguage);
                this.NotifyPropertyChanged("Position");
            }
        }

        /// <summary>
        ///     Gets the ShortTitle.
        /// </summary>
        public string ShortTitle { get; private set; }

        /// <summary>
        ///     Gets the ShowAuthorizedRepresentativeToolTip.
        /// </summary>
        public bool ShowAuthorizedRepresentativeToolTip { get; private set; }

        /// <summary>
        ///     Gets the ShowManufacturerToolTip.
        /// </summary>
        public bool ShowManufacturerToolTip { get; private set; }

        /// <summary>
        ///     Gets the ShowNotifiedBodyQualitySystemToolTip.
        /// </summary>
        public bool ShowNotifiedBodyQualitySystemToolTip { get; private set; }

        /// <summary>
        ///     Gets the ShowNotifiedBodyTypeExaminationToolTip.
        /// </summary>
        public bool ShowNotifiedBodyTypeExaminationToolTip { get; private set; }

        /// <summary>
        ///     Gets the ShowStakeholderManager command.
        /// </summary>
        public DelegateCommand<EmptyCommandParameter> ShowStakeholderManager { get; private set; }

        /// <summary>
        ///     Gets the ShowTechnicalDossierReponsiblePersonToolTip.
        /// </summary>
        public bool ShowTechnicalDossierReponsiblePersonToolTip { get; private set; }

        /// <summary>
        ///     Gets or sets the stakeholder instance.
        /// </summary>
        public Stakeholder StakeHolder { get; private set; }

        /// <summary>
        ///     Gets the title.
        /// </summary>
        public string Title { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        ///     Converts the current instance to its equivalent string representation.
        /// </summary>
        /// <returns>
        ///     A string that represents the current instance.
        /// </returns>
        public override string ToString()
        {
            // Returns the type-specific short title, or null when the stakeholder type matched no
            // case in the constructor.
            return this.ShortTitle;
        }

        /// <summary>
        ///     Executes the NavigateToUrl command.
        /// </summary>
        /// <param name="args">The arguments to pass to the new process.</param>
        private static void NavigateToUrlCommandOnExecute(string args)
        {
            try
            {
                // Whatever the bound string is becomes the FileName of the ProcessStartInfo, and
                // Process.Start launches it.
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(args));
            }

            catch
            {
            }
        }

        /// <summary>
        ///     Executes the ShowStakeholderManager command.
        /// </summary>
        /// <param name="args">The event data.</param>
        private void ShowStakeholderManagerOnExecute(EmptyCommandParameter args)
        {
            // Resolving through the container lets it supply the window's dependencies; whether a
            // new instance is created depends on how the window is registered.
            StakeholderManagerWindow dialog = this.container.Resolve<StakeholderManagerWindow>();

            // LoadAndSetEnvironment must run before ShowDialog, which blocks until the user closes
            // the dialog.
            dialog.LoadAndSetEnvironment();
            dialog.ShowDialog();

            // This is read only after the dialog has closed; null means nothing was chosen, and
            // the wrapped stakeholder is then left untouched.
            Stakeholder selectedStakeholder = dialog.SelectedStakeholder;

            if (selectedStakeholder != null)
            {
                // Address, company name and country are taken from the selection for every
                // stakeholder type.
                this.StakeHolder.Address = selectedStakeholder.Address;
                this.StakeHolder.CompanyName = selectedStakeholder.CompanyName;
                this.StakeHolder.Country = selectedStakeholder.Country;

                // This follows the constructor's flags. For example, for NotifiedBodyQualitySystem
                // the identification number is taken but name and position are kept, while for
                // Manufacturer the reverse holds.
                if (HasIdentificationNumber)
                {
                    this.StakeHolder.IndentificationNumber = selectedStakeholder.IndentificationNumber;
                }

                if (HasPersonData)
                {
                    this.StakeHolder.Name = selectedStakeholder.Name;
                    this.StakeHolder.Position = selectedStakeholder.Position;
                }

                // The new values are assigned to the model directly, bypassing the notifying
                // setters, so one notification with a null name tells WPF bindings that all
                // properties changed and every field rereads.
                this.NotifyPropertyChanged(null);
            }
        }
        #endregion
    }
}
