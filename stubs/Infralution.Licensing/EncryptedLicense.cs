// Stand-in for Infralution.Licensing.EncryptedLicense (a commercial library, not served): the licence
// read from a key. Only the members the programs read. The stand-in's provider never produces one.
namespace Infralution.Licensing
{
    /// <summary>
    /// A licence decoded from a licence key.
    /// </summary>
    public class EncryptedLicense
    {
        /// <summary>
        /// Gets the key the licence was decoded from.
        /// </summary>
        public string LicenseKey { get; private set; }

        /// <summary>
        /// Gets the product information carried by the key.
        /// </summary>
        public string ProductInfo { get; private set; }
    }
}
