// Stand-in for Infralution.Licensing.EvaluationMonitor and RegistryEvaluationMonitor (a commercial
// library, not served). The registry monitor records the first use under its key in
// HKEY_CURRENT_USER\Software\<key> (Mono keeps that registry in a file on Linux) and counts the days
// in use from that date.
using System;
using System.Globalization;
using Microsoft.Win32;

namespace Infralution.Licensing
{
    /// <summary>
    /// Tracks the evaluation of a product from its first use.
    /// </summary>
    public abstract class EvaluationMonitor
    {
        /// <summary>
        /// Gets the date the product was first used.
        /// </summary>
        public DateTime FirstUseDate { get; protected set; }

        /// <summary>
        /// Gets the number of days in use; the day of first use is day 1.
        /// </summary>
        public int DaysInUse
        {
            get
            {
                return (DateTime.Today - FirstUseDate.Date).Days + 1;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the evaluation record could not be read.
        /// </summary>
        public bool Invalid { get; protected set; }
    }

    /// <summary>
    /// Evaluation monitor that keeps its record in the registry of the current user.
    /// </summary>
    public class RegistryEvaluationMonitor : EvaluationMonitor
    {
        private const string FirstUseValueName = "FirstUse";

        /// <summary>
        /// Reads the first use recorded under <paramref name="key"/>, recording today when there is none.
        /// </summary>
        public RegistryEvaluationMonitor(string key)
        {
            FirstUseDate = DateTime.Today;
            try
            {
                using (RegistryKey registryKey = Registry.CurrentUser.CreateSubKey(@"Software\" + key))
                {
                    object value = registryKey.GetValue(FirstUseValueName);
                    if (value == null)
                    {
                        registryKey.SetValue(FirstUseValueName, FirstUseDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
                        return;
                    }

                    DateTime firstUse;
                    // A record that does not parse, or lies in the future, cannot be read as a first use.
                    Invalid = !DateTime.TryParseExact(value as string, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out firstUse) || firstUse > DateTime.Today;
                    if (!Invalid)
                    {
                        FirstUseDate = firstUse;
                    }
                }
            }
            catch (Exception)
            {
                Invalid = true;
            }
        }
    }
}
