namespace Valrozo.Infrastructure.UI.Wpf
{
    /// <summary>
    /// Settings used for licensing: the licence file, the user settings file and the evaluation terms.
    /// </summary>
    public interface ILicenseSettings
    {
        string ApplicationName { get; }

        bool CanExpire { get; }

        string EvaluationMonitorKey { get; }

        int EvaluationPeriod { get; }

        int ExtendedEvaluationPeriod { get; }

        string InternetDomain { get; }

        string LicenseParameters { get; }

        string LicensePath { get; }

        string LogoPath { get; }

        string SettingsFilePath { get; }
    }
}
