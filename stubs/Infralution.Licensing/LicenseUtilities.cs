// Stand-in for Infralution.Licensing.LicenseUtilities (a commercial library, not served): only
// Checksum, written for this stand-in.
using System.Text;

namespace Infralution.Licensing
{
    /// <summary>
    /// Licence helper functions.
    /// </summary>
    public static class LicenseUtilities
    {
        private const string Alphabet = "ABCDEFGHJKLMNPQRSTUVWXYZ23456789";

        /// <summary>
        /// Gives a checksum of <paramref name="text"/> of <paramref name="length"/> characters
        /// (letters and digits). With <paramref name="ignoreCase"/> the text is upper-cased first.
        /// </summary>
        public static string Checksum(string text, int length, bool ignoreCase)
        {
            string input = ignoreCase ? text.ToUpperInvariant() : text;

            // FNV-1a over the characters; each output character takes 5 bits of the hash.
            uint hash = 2166136261;
            foreach (char c in input)
            {
                hash = (hash ^ c) * 16777619;
            }

            var result = new StringBuilder(length);
            for (int i = 0; i < length; i++)
            {
                result.Append(Alphabet[(int)(hash % 32)]);
                hash = (hash / 32) ^ (hash * 16777619);
            }

            return result.ToString();
        }
    }
}
