/*
 * Holds licensing values as plain settable properties behind ILicenseSettings; no checks happen
 * here, so consumers such as EvaluationFormModel apply their own defaults.
 */
namespace Valrozo.Infrastructure.UI.Wpf
{

    /// <summary>
    /// Settings used for licensing.
    /// </summary>
    public class LicenseSettings : ILicenseSettings
    {
        /// <summary>
        /// EvaluationFormModel shows an empty or null name as "?".
        /// </summary>
        public string ApplicationName
        {
            get;
            set;
        }

        public bool CanExpire
        {
            get;
            set;
        }

        /// <summary>
        /// Must be non-empty, or the EvaluationFormModel constructor throws ArgumentException.
        /// </summary>
        public string EvaluationMonitorKey
        {
            get;
            set;
        }

        /// <summary>
        /// EvaluationFormModel treats zero or less as 30 days.
        /// </summary>
        public int EvaluationPeriod
        {
            get;
            set;
        }

        /// <summary>
        /// A value below EvaluationPeriod is raised to it, e.g. 20 against 30 becomes 30.
        /// </summary>
        public int ExtendedEvaluationPeriod
        {
            get;
            set;
        }

        public string InternetDomain
        {
            get;
            set;
        }

        public string LicenseParameters
        {
            get;
            set;
        }

        public string LicensePath
        {
            get;
            set;
        }

        public string LogoPath
        {
            get;
            set;
        }

        public string SettingsFilePath
        {
            get;
            set;
        }
    }
}
