using System;
using System.IO;
using System.Xml.Linq;
namespace Valrozo.Infrastructure
{
    /// <summary>
    /// Represents user information.
    /// </summary>
    public class UserInfo
    {
        #region Constants and Fields

        /// <summary>
        /// Define a string constant for the company name element.
        /// </summary>
        private const string CompanyNameElementName = "CompanyName";

        /// <summary>
        /// Define a string constant for the standard fallback languages.
        /// </summary>
        private const string DefaultFallbackLanguages = "en;de;fr;nl";

        /// <summary>
        /// Define a string constant for the standard user language.
        /// </summary>
        private const string DefaultLanguage = "en";

        /// <summary>
        /// Define a string constant for the force software rendering element.
        /// </summary>
        private const string ForceSoftwareRenderingElementName = "ForceSoftwareRendering";

        /// <summary>
        /// Define a string constant for the GUI language element.
        /// </summary>
        private const string GuiLanguageElementName = "GuiLanguage";

        /// <summary>
        /// Define a string constant for the hide disclaimer on application startup element.
        /// </summary>
        private const string HideDisclaimerOnApplicationStartupElementName = "HideDisclaimerOnApplicationStartup";

        /// <summary>
        /// Define a string constant for the localization element name.
        /// </summary>
        private const string LocalizationElementName = "Localization";

        /// <summary>
        /// Define a string constant for the settings element name.
        /// </summary>
        private const string SettingsElementName = "Settings";

        /// <summary>
        /// Define a string constant for the user info element name.
        /// </summary>
        private const string UserInfoElementName = "UserInfo";

        /// <summary>
        /// Define a string constant for the user name element.
        /// </summary>
        private const string UserNameElementName = "UserName";

        /// <summary>
        /// Holds the message box service.
        /// </summary>
        private IMessageBoxService messageBoxService;

        #endregion

        #region Constructors and Destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="UserInfo"/> class.
        /// </summary>
        /// <param name="messageBoxService">The message box service.</param>
        /// <exception cref="ArgumentNullException"><paramref name="messageBoxService"/> is <see langword="null" />.</exception>
        public UserInfo(IMessageBoxService messageBoxService)
        {
            // Every failure in Load and Save is reported through this service, so a null service
            // would only surface later as a second exception inside a catch block; it is rejected
            // here instead.
            if (messageBoxService == null)
            {
                throw new ArgumentNullException("messageBoxService", "messageBoxService is null.");
            }

            this.messageBoxService = messageBoxService;
            // A new instance starts out evaluating, with "en" as the interface language, until
            // Load supplies a stored value.
            this.IsEvaluating = true;
            this.GuiLanguage = DefaultLanguage;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the name of the company.
        /// </summary>
        /// <value>The name of the company.</value>
        public string CompanyName
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets the days left count in the evaluation period.
        /// </summary>
        /// <value>The days left count in the evaluation period.</value>
        public int DaysLeftInEvaluationPeriod
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets the days left in extended evaluation period.
        /// </summary>
        /// <value>The days left in extended evaluation period.</value>
        public int DaysLeftInExtendedEvaluationPeriod
        {
            get; set;
        }

        /// <summary>
        /// Gets the fallback languages.
        /// </summary>
        /// <value>The fallback languages.</value>
        public string FallbackLanguages
        {
            get
            {
                // This is a fixed list and is never read from or written to the settings file.
                return DefaultFallbackLanguages;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether software rendering is forced.
        /// </summary>
        /// <value><see langword="true" /> if software rendering is forced; otherwise, <see langword="false" />.</value>
        public bool ForceSoftwareRendering { get; set; }

        /// <summary>
        /// Gets or sets the language chosen in the lexicon GUI.
        /// </summary>
        /// <value>The language chosen in the lexicon GUI.</value>
        public string GuiLanguage
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets a value indicating the disclaimer is hidden on application startup.
        /// </summary>
        /// <value><see langword="true"/> if the disclaimer is hidden on application startup; otherwise, <see langword="false"/>.</value>
        public bool HideDisclaimerOnApplicationStartup
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the user is evaluating the software.
        /// </summary>
        /// <value><see langword="true" /> if evaluating; otherwise, <see langword="false" />.</value>
        public bool IsEvaluating
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets the license key.
        /// </summary>
        /// <value>The license key.</value>
        public string LicenseKey
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets the name of the user.
        /// </summary>
        /// <value>The name of the user.</value>
        public string UserName
        {
            get; set;
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Returns the GUI language of the specified settings.
        /// </summary>
        /// <param name="settingsFilePath">The settings file path.</param>
        /// <returns>The GUI language of the specified settings.</returns>
        public static string GetGuiLanguage(string settingsFilePath)
        {
            // Any failure, such as a missing element along the Settings/Localization/GuiLanguage
            // chain, malformed XML or an I/O error, falls back to "en" and is never shown to the
            // user.
            try
            {
                if (File.Exists(settingsFilePath))
                {
                    // Each Element call returns null when its element is absent, so a missing
                    // level throws NullReferenceException, and the catch below turns that into the
                    // default language.
                    return XDocument.Load(settingsFilePath).Element(SettingsElementName).Element(LocalizationElementName).Element(GuiLanguageElementName).Value;
                }

                // A missing file gives the default language, and so does a null path, because
                // File.Exists returns false for it.
                return DefaultLanguage;
            }
            catch
            {
                // No error handling
                return DefaultLanguage;
            }
        }

        /// <summary>
        /// Loads the user info from the specified file.
        /// </summary>
        /// <param name="settingsFilePath">The settings file path.</param>
        public void Load(string settingsFilePath)
        {
            try
            {
                // With no file present the properties keep their constructor values, and no
                // message is shown.
                if (File.Exists(settingsFilePath))
                {
                    // A parse error in this call reaches the catch, which shows
                    // CannotLoadSettingsMessage; properties already assigned before a failure keep
                    // their new values.
                    XDocument document = XDocument.Load(settingsFilePath);
                    if (document == null)
                    {
                        return;
                    }

                    XElement settingsElement = document.Element(SettingsElementName);
                    if (settingsElement == null)
                    {
                        return;
                    }

                    // UserInfo and Localization are optional sections; when one is absent, the
                    // properties it would set are left unchanged.
                    XElement userInfoElement = settingsElement.Element(UserInfoElementName);
                    if (userInfoElement != null)
                    {
                        UserName = userInfoElement.ReadElementAsString(UserNameElementName);
                        CompanyName = userInfoElement.ReadElementAsString(CompanyNameElementName);
                    }

                    XElement localizationElement = settingsElement.Element(LocalizationElementName);
                    if (localizationElement != null)
                    {
                        XElement guiLanguageElement = localizationElement.Element(GuiLanguageElementName);
                        if (guiLanguageElement != null)
                        {
                            GuiLanguage = guiLanguageElement.Value;
                        }
                    }

                    // An absent element reads as false. Save writes these elements only when they
                    // are true, so a false value round-trips as absence.
                    HideDisclaimerOnApplicationStartup = settingsElement.ReadElementAsBoolean(HideDisclaimerOnApplicationStartupElementName);
                    // A value that is present but not a valid xs:boolean makes this throw, and the
                    // load then ends in the error message.
                    ForceSoftwareRendering = settingsElement.ReadElementAsBoolean(ForceSoftwareRenderingElementName);
                }
            }
            catch
            {
                this.messageBoxService.ShowError(UserInfoResource.CannotLoadSettingsMessage);
            }
        }

        /// <summary>
        /// Saves the user info to the specified file.
        /// </summary>
        /// <param name="settingsFilePath">The settings file path.</param>
        public void Save(string settingsFilePath)
        {
            try
            {
                // The helpers return null for empty strings and for false flags. XElement ignores
                // null content, so those values are left out of the file rather than written
                // empty. LicenseKey, IsEvaluating and the day counts are never saved.
                XDocument document = new XDocument(
                    new XElement(
                        SettingsElementName, 
                        new XElement(UserInfoElementName, UserName.CreateXElement(UserNameElementName), CompanyName.CreateXElement(CompanyNameElementName)),
                        new XElement(LocalizationElementName, GuiLanguage.CreateXElement(GuiLanguageElementName)),
                        HideDisclaimerOnApplicationStartup.CreateXElement(HideDisclaimerOnApplicationStartupElementName),
                        ForceSoftwareRendering.CreateXElement(ForceSoftwareRenderingElementName)));
                // This overwrites the whole file, so any element not built above is lost from an
                // existing settings file.
                document.Save(settingsFilePath);
            }
            catch
            {
                // A failed save is only reported to the user and is never rethrown to the caller.
                this.messageBoxService.ShowError(UserInfoResource.CannotSaveSettingsMessage);
            }
        }

        #endregion
    }
}
