namespace Valrozo.Infrastructure.UI
{
    using Infralution.Licensing;
    using Microsoft.Practices.Prism.Commands;

    using System;
    using System.ComponentModel;
    using Wpf;

    /// <summary>
    ///   Represents the view model for the registration form.
    /// </summary>
    public class RegistrationFormModel : ViewModelBase
    {
        /// <summary>
        ///   The license file path.
        /// </summary>
        private readonly string licenseFilePath;

        /// <summary>
        ///   The license parameters.
        /// </summary>
        private readonly string licenseParameters;

        /// <summary>
        ///   The company name text.
        /// </summary>
        private string companyName;

        /// <summary>
        ///   The license information is valid.
        /// </summary>
        private bool licenseInformationIsValid;

        /// <summary>
        ///   The license key.
        /// </summary>
        private string licenseKey;

        /// <summary>
        /// Link to the user settings file.
        /// </summary>
        private string settingsFilePath;

        /// <summary>
        ///   The license provider.
        /// </summary>
        private EncryptedLicenseProvider licenseProvider;

        /// <summary>
        ///   The message box service.
        /// </summary>
        private IMessageBoxService messageBoxService;

        /// <summary>
        ///   The status message text.
        /// </summary>
        private string statusMessage;

        /// <summary>
        ///   The user name text.
        /// </summary>
        private string userName;

        /// <summary>
        ///   The session of the current logged-in user.
        /// </summary>
        private IUserSessionBase userSession;

        /// <summary>
        ///   Initializes a new instance of <see cref = "RegistrationFormModel" />.
        /// </summary>
        /// <param name="userSession"> The user session.</param>
        /// <param name="messageBoxService">The message box service.</param>

        public RegistrationFormModel(IUserSessionBase userSession, IMessageBoxService messageBoxService, ILicenseSettings licenseSettings)
        {
            if (userSession == null)
            {
                throw new ArgumentNullException(nameof(userSession), "userSession is null.");
            }

            if (messageBoxService == null)
            {
                throw new ArgumentNullException(nameof(messageBoxService), "messageBoxService is null.");
            }

            if (licenseSettings == null)
            {
                throw new ArgumentNullException(nameof(licenseSettings), "licenseSetting is null.");
            }

            if (string.IsNullOrEmpty(licenseSettings.LicensePath))
            {
                throw new ArgumentException("licensePath is null or empty.", "licensePath");
            }

            if (string.IsNullOrEmpty(licenseSettings.SettingsFilePath))
            {
                throw new ArgumentException("SettingsFilePath is null or empty.", nameof(licenseSettings.SettingsFilePath));
            }

            if (string.IsNullOrEmpty(licenseSettings.LicenseParameters))
            {
                throw new ArgumentException("licenseParameters is null or empty.", nameof(licenseParameters));
            }

            // init commands
            RegisterCommand = new DelegateCommand<EmptyCommandParameter>(OnRegisterCommandExecute, OnCanRegisterCommand);
            CancelCommand = new DelegateCommand<EmptyCommandParameter>(OnCancelCommandExecute, OnCanCancelCommand);
            RemoveCurrentLicenseCommand = new DelegateCommand<EmptyCommandParameter>(OnRemoveCurrentLicenseExecute, OnCanRemoveCurrentLicenseCommand);
            this.messageBoxService = messageBoxService;
            this.licenseFilePath = licenseSettings.LicensePath;
            this.settingsFilePath = licenseSettings.SettingsFilePath;
            this.licenseParameters = licenseSettings.LicenseParameters;
            // UserSession is assigned last on purpose. Its setter assigns the three text
            // properties, each of which runs CheckLicenseData. That needs licenseParameters, and
            // it calls RegisterCommand.RaiseCanExecuteChanged, so both must already be set.
            UserSession = userSession;
            // LogoPath is not validated, so null or empty is accepted.
            LogoPath = licenseSettings.LogoPath;
        }

        /// <summary>
        ///   Event raised when the registration procedure has finished.
        /// </summary>
        public event EventHandler<EventArgs> CloseDialogRequest;

        /// <summary>
        ///   Gets the cancel command.
        /// </summary>
        /// <value>The cancel command.</value>
        public DelegateCommand<EmptyCommandParameter> CancelCommand { get; private set; }

        /// <summary>
        ///   Gets or sets the company name text.
        /// </summary>
        /// <value>The company name text.</value>
        public string CompanyName
        {
            get
            {
                if (companyName == null)
                {
                    return null;
                }

                // The getter trims but the setter compares the raw value with the trimmed one. If
                // the field holds "Acme", setting "Acme " still stores it and re-validates, while
                // the getter returns "Acme" both times. Surrounding spaces never reach validation
                // or the saved settings.
                return companyName.Trim();
            }

            set
            {
                if (value != CompanyName)
                {
                    companyName = value;
                    CheckLicenseData();
                    NotifyPropertyChanged("CompanyName");
                }
            }
        }

        /// <summary>
        ///   Gets a value indicating whether this license key has been already registered.
        /// </summary>
        /// <value><c>True</c> if has registered; otherwise, <c>false</c>.</value>
        public bool HasRegistered { get;private set; }

        /// <summary>
        ///   Gets a value indicating whether the license information is valid.
        /// </summary>
        /// <value><c>True</c> if valid; otherwise, <c>false</c>.</value>
        public bool LicenseInformationIsValid
        {
            get
            {
                return licenseInformationIsValid;
            }

            private set
            {
                // RaiseCanExecuteChanged fires only when the flag actually flips, so the Register
                // button re-queries OnCanRegisterCommand exactly when validity changes.
                if (value != LicenseInformationIsValid)
                {
                    this.licenseInformationIsValid = value;
                    this.RegisterCommand.RaiseCanExecuteChanged();
                    NotifyPropertyChanged("LicenseInformationIsValid");
                }
            }
        }

        /// <summary>
        ///     Gets or sets the license key.
        /// </summary>
        /// <value>The license key.</value>
        public string LicenseKey
        {
            get
            {
                if (licenseKey == null)
                {
                    return null;
                }

                return licenseKey.Trim();
            }

            set
            {
                if (value != LicenseKey)
                {
                    licenseKey = value;
                    CheckLicenseData();
                    NotifyPropertyChanged("LicenseKey");
                }
            }
        }

        /// <summary>
        ///     Gets the license provider.
        /// </summary>
        /// <value>The license provider.</value>
        internal EncryptedLicenseProvider LicenseProvider
        {
            get
            {
                // The provider is created on first use, and one instance then serves the whole
                // model.
                if (this.licenseProvider == null)
                {
                    this.licenseProvider = GetLicenseProvider();
                }

                return this.licenseProvider;
            }
        }

        public string LogoPath { get; private set; }

        /// <summary>
        ///   Gets the register command.
        /// </summary>
        /// <value>The register command.</value>
        public DelegateCommand<EmptyCommandParameter> RegisterCommand { get; private set; }

        /// <summary>
        ///   Gets the remove current license command.
        /// </summary>
        /// <value>The remove current license command.</value>
        public DelegateCommand<EmptyCommandParameter> RemoveCurrentLicenseCommand { get; private set; }

        /// <summary>
        ///     Gets the status message text.
        /// </summary>
        /// <value>The status message text.</value>
        public string StatusMessage
        {
            get
            {
                return statusMessage;
            }

            private set
            {
                if (value != StatusMessage)
                {
                    statusMessage = value;
                    NotifyPropertyChanged("StatusMessage");
                }
            }
        }

        /// <summary>
        ///     Gets or sets the user name text.
        /// </summary>
        /// <value>The user name text.</value>
        public string UserName
        {
            get
            {
                if (userName == null)
                {
                    return null;
                }

                return userName.Trim();
            }

            set
            {
                if (value != UserName)
                {
                    userName = value;
                    CheckLicenseData();
                    NotifyPropertyChanged("UserName");
                }
            }
        }

        /// <summary>
        ///     Gets or sets the user session.
        /// </summary>
        /// <value>The user session.</value>
        public IUserSessionBase UserSession
        {
            get
            {
                return userSession;
            }

            private set
            {
                userSession = value;
                // Each assignment re-runs CheckLicenseData. Until all three are set, the earlier
                // ones see empty fields and set MissingFieldsMessage. Only the state after the
                // third assignment reflects the real data. UserInfo must be non-null here.
                UserName = this.UserSession.UserInfo.UserName;
                CompanyName = this.UserSession.UserInfo.CompanyName;
                LicenseKey = this.UserSession.UserInfo.LicenseKey;
            }
        }

        /// <summary>
        ///   Raises the CloseDialogRequest event.
        /// </summary>
        /// <param name="e">The EventArgs instance containing the event data.</param>
        protected virtual void OnCloseDialogRequestRaised(EventArgs e)
        {
            // The handler is copied to a local, so an unsubscribe between the null check and the
            // call cannot make it null.
            EventHandler<EventArgs> handler = CloseDialogRequest;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        private static EncryptedLicenseProvider GetLicenseProvider()
        {
            return new EncryptedLicenseProvider();
        }

        private static bool OnCanCancelCommand(EmptyCommandParameter arg)
        {
            return true;
        }

        private bool CheckIfKeyIsValid(string licenseKey)
        {
            // A null result from ValidateLicenseKey means the key does not decode with these
            // licence parameters.
            return LicenseProvider.ValidateLicenseKey(licenseParameters, licenseKey) != null;
        }

        private void CheckLicenseData()
        {
            // Checks run in a fixed order: missing fields, then key validity, then the name
            // checksum. The first failure decides the status message and leaves the information
            // invalid.
            if (string.IsNullOrEmpty(UserName) || string.IsNullOrEmpty(CompanyName) || string.IsNullOrEmpty(LicenseKey))
            {
                StatusMessage = LicensingResource.MissingFieldsMessage;
                LicenseInformationIsValid = false;
                return;
            }

            bool isValidKey = CheckIfKeyIsValid(LicenseKey);
            if (!isValidKey)
            {
                StatusMessage = LicensingResource.InvalidLicenseKeyMessage;
                LicenseInformationIsValid = false;
                return;
            }

            if (!LicenseCorrespondsToCompanyAndUserName())
            {
                StatusMessage = LicensingResource.CompanyOwnerNameDifferFromLicenseMessage;
                LicenseInformationIsValid = false;
                return;
            }

            // InCorrectDataMessage is the status shown on success, with the flag set to true.
            StatusMessage = LicensingResource.InCorrectDataMessage;
            LicenseInformationIsValid = true;
        }

        private bool InstallLicenseKey(string key)
        {
            // Runs the checks again instead of trusting the cached flag. The key is then validated
            // once more to get the licence object to install.
            this.CheckLicenseData();

            var license = this.LicenseProvider.ValidateLicenseKey(this.licenseParameters, key);

            if (!this.LicenseInformationIsValid || license == null)
            {
                this.messageBoxService.ShowError(LicensingResource.RegistrationFailureMessage);
            }
            else
            {
                // The licence file is installed first, then the session is updated and saved.
                // LicenseManager.CheckLicense later loads these names from the settings file and
                // checksums them against the licence, so the same trimmed values that passed
                // validation must be saved.
                this.LicenseProvider.InstallLicense(this.licenseFilePath, license);
                this.UserSession.UserInfo.LicenseKey = key;
                this.UserSession.UserInfo.IsEvaluating = false;
                this.UserSession.UserInfo.CompanyName = CompanyName;
                this.UserSession.UserInfo.UserName = UserName;
                this.UserSession.UserInfo.Save(this.settingsFilePath);
            }

            return license != null;
        }

        /// <summary>
        ///     Checks whether the license key corresponds to the company and user name.
        /// </summary>
        /// <returns><b>True</b> if the license key corresponds to them, otherwise <b>false</b>.</returns>
        private bool LicenseCorrespondsToCompanyAndUserName()
        {
            var license = this.LicenseProvider.ValidateLicenseKey(licenseKey);

            if (license == null || license.ProductInfo == null || license.ProductInfo.Length < 3)
            {
                return false;
            }

            // Same formula as LicenseManager. For example, company "Acme" and user "Jo" give the
            // checksum of "AcmeJo", which must equal the first 3 characters of ProductInfo.
            var checkSum = LicenseUtilities.Checksum(this.CompanyName + this.UserName, 3, true);
            
            return license.ProductInfo.Substring(0, 3).Equals(checkSum, StringComparison.InvariantCulture);
        }

        /// <summary>
        ///     Called when the Command is checking if can be executed.
        /// </summary>
        /// <param name="arg">Parameter passed by WPF infrastructure.</param>
        /// <returns>True if execution is permitted, otherwise false.</returns>
        private bool OnCanRegisterCommand(EmptyCommandParameter arg)
        {
            // Register is enabled only while the last CheckLicenseData passed all three checks.
            return this.LicenseInformationIsValid;
        }

        private bool OnCanRemoveCurrentLicenseCommand(EmptyCommandParameter arg)
        {
            // Reads the licence file each time WPF re-queries. Remove is therefore enabled only
            // while a licence is actually installed.
            var license = this.LicenseProvider.GetLicense(this.licenseParameters, this.licenseFilePath);
            return license != null;
        }

        /// <summary>
        ///     Called when Cancel command is executed.
        /// </summary>
        /// <param name="obj">
        ///     The object parameter passed by WPF infrastructure.
        /// </param>
        private void OnCancelCommandExecute(EmptyCommandParameter obj)
        {
            // Cancel leaves the session and the licence file unchanged. HasRegistered keeps its
            // default of false.
            OnCloseDialogRequestRaised(EventArgs.Empty);
        }

        /// <summary>
        ///     Called when Register command is executed.
        /// </summary>
        /// <param name="obj">The object parameter passed by WPF infrastructure.</param>
        private void OnRegisterCommandExecute(EmptyCommandParameter obj)
        {
            // HasRegistered is set before the close request, so the dialog's handler can read the
            // outcome.
            HasRegistered = InstallLicenseKey(LicenseKey);
            OnCloseDialogRequestRaised(EventArgs.Empty);
        }

        private void OnRemoveCurrentLicenseExecute(EmptyCommandParameter obj)
        {
            this.LicenseProvider.UninstallLicense(this.licenseFilePath);
            // Clearing LicenseKey runs CheckLicenseData, which disables Register with the
            // missing-fields message before the dialog closes.
            this.LicenseKey = string.Empty;
            this.UserSession.UserInfo.LicenseKey = string.Empty;
            this.UserSession.UserInfo.IsEvaluating = true;
            this.OnCloseDialogRequestRaised(EventArgs.Empty);
        }
    }
}
