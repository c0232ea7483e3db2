namespace Valrozo.Infrastructure.UI.Wpf
{
    /// <summary>
    /// Result of <see cref="LicenseManager.CheckLicense"/>.
    /// </summary>
    public enum CheckLicenseResult
    {
        /// <summary>
        /// The application may go on (licensed or evaluating).
        /// </summary>
        Continue,

        /// <summary>
        /// The application must end.
        /// </summary>
        Stop
    }
}
