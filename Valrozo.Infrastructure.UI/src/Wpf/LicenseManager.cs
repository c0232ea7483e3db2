namespace Valrozo.Infrastructure.UI.Wpf
{
    using System;
    using Infralution.Licensing;
    using Microsoft.Practices.Prism.Events;
    using Unity;
    using Unity.Injection;
    using Unity.Lifetime;
    using Unity.Resolution;
    using System.IO;

    /// <summary>
    ///   Controls the checking, reading and updating of a license.
    /// </summary>
    public class LicenseManager
    {
        /// <summary>
        ///   The event aggregator.
        /// </summary>
        private IEventAggregator eventAggregator;

        /// <summary>
        ///   The IoC container.
        /// </summary>
        private IUnityContainer iocContainer;

        /// <summary>
        ///   The license file path.
        /// </summary>
        private string licenseFilePath;

        /// <summary>
        ///   The user settings file path.
        /// </summary>
        private string settingsFilePath;

        /// <summary>
        ///   The license parameters.
        /// </summary>
        private string licenseParameters;

        /// <summary>
        ///   The message box service.
        /// </summary>
        private IMessageBoxService messageBoxService;

        /// <summary>
        ///   Initializes a new instance of <see cref = "LicenseManager" />.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        ///   container is <see langword="null" />.
        /// </exception>
        /// <exception cref="ArgumentNullException">
        ///   messageBoxService is <see langword="null" />.
        /// </exception>
        /// <exception cref="ArgumentNullException">
        ///   eventAggregator is <see langword="null" />.
        /// </exception>
        /// <exception cref="ArgumentNullException">
        ///   licenseSetting is <see langword="null" />.
        /// </exception>
        /// <exception cref="ArgumentException">
        ///   licensePath is null or empty.
        ///   <br />
        ///   OR<br />
        ///   settingsFilePath is null or empty.
        ///   <br />
        ///   OR<br />
        ///   licenseParameters is null or empty.
        ///   <br />
        /// </exception>
        public LicenseManager(
            IUnityContainer container,
            IMessageBoxService messageBoxService,
            IEventAggregator eventAggregator,
            ILicenseSettings licenseSettings)
        {
            // Every argument is checked before any field is assigned, so a failed check never
            // leaves a half-built manager. licenseSettings is checked before its properties are
            // read below.
            if (container == null)
            {
                throw new ArgumentNullException(nameof(container), "container is null.");
            }

            if (licenseSettings == null)
            {
                throw new ArgumentNullException(nameof(licenseSettings), "licenseSettings is null.");
            }

            if (messageBoxService == null)
            {
                throw new ArgumentNullException(nameof(messageBoxService), "messageBoxService is null.");
            }

            if (eventAggregator == null)
            {
                throw new ArgumentNullException(nameof(eventAggregator), "eventAggregator is null.");
            }

            // The three settings are only tested for being non-empty; whether the paths point
            // anywhere is left to the licence provider and the file calls.
            if (string.IsNullOrEmpty(licenseSettings.LicensePath))
            {
                throw new ArgumentException("licensePath is null or empty.", "licensePath");
            }

            if (string.IsNullOrEmpty(licenseSettings.SettingsFilePath))
            {
                throw new ArgumentException("settingsFilePath is null or empty.", nameof(settingsFilePath));
            }

            if (string.IsNullOrEmpty(licenseSettings.LicenseParameters))
            {
                throw new ArgumentException("licenseParameters is null or empty.", nameof(licenseParameters));
            }

            iocContainer = container;
            this.messageBoxService = messageBoxService;
            this.eventAggregator = eventAggregator;
            licenseFilePath = licenseSettings.LicensePath;
            settingsFilePath = licenseSettings.SettingsFilePath;
            licenseParameters = licenseSettings.LicenseParameters;
        }

        /// <summary>
        ///   Shows the registration/license form.
        /// </summary>
        public void ShowRegisterForm()
        {
            var form = iocContainer.Resolve<RegistrationForm>();
            var dialogResult = form.ShowDialog();

            // The licence is read again only when the dialog returns true, but
            // RegistrationChangedEvent is published either way, so listeners refresh after a
            // cancel as well.
            if (dialogResult.Value)
            {
                ReadLicense();
            }

            eventAggregator.GetEvent<RegistrationChangedEvent>().Publish(CompositeEventArgs.Empty);
        }

        /// <summary>
        ///   Checks for a valid license and lets the user evaluate or register when there is none.
        /// </summary>
        /// <param name="userSession">The user session containing the user information.</param>
        /// <returns><see cref="CheckLicenseResult.Continue"/> if the application may continue, otherwise <see cref="CheckLicenseResult.Stop"/>.</returns>
        /// <exception cref="ArgumentNullException">
        ///   userSession is <see langword="null" />.
        /// </exception>
        public CheckLicenseResult CheckLicense(IUserSessionBase userSession)
        {
            if (userSession == null)
            {
                throw new ArgumentNullException(nameof(userSession), "userSession is null.");
            }

            // The loop repeats until a licence can be read. Choosing Register and then cancelling,
            // or registering a key that gives no readable licence, brings the evaluation form
            // back. Only Exit or Continue Evaluation leave without a licence.
            EncryptedLicense license = ReadLicense();

            while (license == null)
            {
                EvaluationForm form = iocContainer.Resolve<EvaluationForm>();
                EvaluationFormResult result = form.ShowDialog();

                switch (result)
                {
                    case EvaluationFormResult.ExitApplication:
                        return CheckLicenseResult.Stop;

                    case EvaluationFormResult.ContinueEvaluation:
                        // The evaluation path sets the session flags from the form's model and
                        // returns without loading user info from the settings file.
                        var evaluationFormModel = form.DataContext as EvaluationFormModel;
                        userSession.UserInfo.IsEvaluating = true;
                        userSession.UserInfo.DaysLeftInEvaluationPeriod = evaluationFormModel.DaysLeftInEvaluationPeriod;
                        userSession.UserInfo.DaysLeftInExtendedEvaluationPeriod = evaluationFormModel.DaysLeftInExtendedEvaluationPeriod;
                        eventAggregator.GetEvent<RegistrationChangedEvent>().Publish(CompositeEventArgs.Empty);
                        return CheckLicenseResult.Continue;

                    case EvaluationFormResult.Register:
                        var registrationForm = iocContainer.Resolve<RegistrationForm>();
                        var dialogResult = registrationForm.ShowDialog();

                        if (dialogResult.Value)
                        {
                            license = ReadLicense();
                        }

                        break;
                }
            }

            if (license != null)
            {
                // User info is loaded from the settings file first, because the company and user
                // name compared with the licence come from there.
                userSession.UserInfo.Load(settingsFilePath);

                if (LicenseCorrespondsToCompanyAndUserName(license.ProductInfo, userSession))
                {
                    userSession.UserInfo.IsEvaluating = false;
                    userSession.UserInfo.LicenseKey = license.LicenseKey;
                    eventAggregator.GetEvent<RegistrationChangedEvent>().Publish(CompositeEventArgs.Empty);
                }
                else
                {
                    // A licence whose checksum does not match the stored names is deleted, so the
                    // next start finds no licence file and shows the evaluation form again.
                    RemoveLicense();
                    messageBoxService.ShowError(LicensingResource.InvalidLicense);
                    return CheckLicenseResult.Stop;
                }
            }

            if (license == null)
            {
                return CheckLicenseResult.Stop;
            }

            return CheckLicenseResult.Continue;
        }

        /// <summary>
        ///   Checks whether a license is valid for the specified company and user name.<br />         ///   The check is performed by creating a 3 character checksum based on the values of<br />         ///   <see cref = "UserSessionInfo.CompanyName" /> and <see cref = "UserSessionInfo.UserName" />.<br />         ///   If the checksum matches the first 3 characters of the <paramref name="productInfo" /> then the check is satisfied.
        /// </summary>
        /// <param name="productInfo">The product information column from the license.</param>
        /// <param name="userSession">The user session including the user's information.</param>
        /// <returns>
        ///   <b>True</b> if the license satisfy the check, <b>false</b> otherwise.
        /// </returns>
        private static bool LicenseCorrespondsToCompanyAndUserName(string productInfo, IUserSessionBase userSession)
        {
            // Product info must hold at least the 3-character checksum prefix. Null or shorter
            // counts as a mismatch instead of letting Substring throw.
            if (productInfo == null || productInfo.Length < 3)
            {
                return false;
            }

            if (userSession == null || userSession.UserInfo == null ||
                string.IsNullOrEmpty(userSession.UserInfo.CompanyName) ||
                string.IsNullOrEmpty(userSession.UserInfo.UserName))
            {
                return false;
            }

            // The checksum covers the company name followed directly by the user name, with no
            // separator. So "AB" + "C" and "A" + "BC" both give "ABC". The comparison is exact and
            // case-sensitive. RegistrationFormModel applies the same formula, and the two must
            // stay in step.
            var checkSum = LicenseUtilities.Checksum(userSession.UserInfo.CompanyName + userSession.UserInfo.UserName, 3, true);
            return productInfo.Substring(0, 3).Equals(checkSum, StringComparison.InvariantCulture);
        }

        private EncryptedLicense ReadLicense()
        {
            var provider = new EncryptedLicenseProvider();
            // A null result means no licence matching licenseParameters could be read from
            // licenseFilePath. Every caller treats null as "not licensed".
            var license = provider.GetLicense(licenseParameters, licenseFilePath);
            return license;
        }

        private void RemoveLicense()
        {
            // Any failure to delete is shown to the user and swallowed. CheckLicense still returns
            // Stop afterwards.
            try
            {
                if (File.Exists(licenseFilePath))
                {
                    File.Delete(licenseFilePath);
                }
            }
            catch
            {
                messageBoxService.ShowError(LicensingResource.CantDeleteFileMessage);
            }
        }
    }
}
