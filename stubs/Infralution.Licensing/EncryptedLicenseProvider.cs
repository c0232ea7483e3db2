// Stand-in for Infralution.Licensing.EncryptedLicenseProvider (a commercial library, not served).
// It has no key decoder, so it accepts no key and finds no licence: ValidateLicenseKey and GetLicense
// always give null. InstallLicense and UninstallLicense write and remove the licence file.
using System.IO;

namespace Infralution.Licensing
{
    /// <summary>
    /// Validates licence keys and keeps the licence file.
    /// </summary>
    public class EncryptedLicenseProvider
    {
        /// <summary>
        /// Reads the licence key stored in <paramref name="licenseFile"/> and validates it.
        /// </summary>
        /// <returns>The licence, or null when there is no file or its key is not accepted.</returns>
        public EncryptedLicense GetLicense(string licenseParameters, string licenseFile)
        {
            if (string.IsNullOrEmpty(licenseFile) || !File.Exists(licenseFile))
            {
                return null;
            }

            return ValidateLicenseKey(licenseParameters, File.ReadAllText(licenseFile).Trim());
        }

        /// <summary>
        /// Validates a key against the licence parameters. No key is accepted.
        /// </summary>
        public EncryptedLicense ValidateLicenseKey(string licenseParameters, string licenseKey)
        {
            return null;
        }

        /// <summary>
        /// Validates a key against the licence parameters last used. No key is accepted.
        /// </summary>
        public EncryptedLicense ValidateLicenseKey(string licenseKey)
        {
            return null;
        }

        /// <summary>
        /// Writes the key of <paramref name="license"/> to <paramref name="licenseFile"/>.
        /// </summary>
        public void InstallLicense(string licenseFile, EncryptedLicense license)
        {
            File.WriteAllText(licenseFile, license.LicenseKey);
        }

        /// <summary>
        /// Removes the licence file, if any.
        /// </summary>
        public void UninstallLicense(string licenseFile)
        {
            if (File.Exists(licenseFile))
            {
                File.Delete(licenseFile);
            }
        }
    }
}
