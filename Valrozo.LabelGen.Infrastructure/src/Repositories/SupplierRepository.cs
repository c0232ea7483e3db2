namespace Valrozo.LabelGen.Infrastructure.Repositories
{
    using System;
    using System.IO;
    using System.Xml.Linq;

    /// <summary>
    /// Keeps the default supplier (name, address, phone number) that new CLP labels start with,
    /// in a small XML file under the user's application data.
    /// </summary>
    public static class SupplierRepository
    {
        /// <summary>
        /// Returns name, address and phone number; each is null when nothing has been saved.
        /// </summary>
        public static Tuple<string, string, string> LoadSupplierInfo()
        {
            if (!File.Exists(PathHelper.SupplierInfoPath))
            {
                return new Tuple<string, string, string>(null, null, null);
            }

            XElement supplier = XDocument.Load(PathHelper.SupplierInfoPath).Root;
            return new Tuple<string, string, string>((string)supplier.Element("Name"), (string)supplier.Element("Address"), (string)supplier.Element("PhoneNumber"));
        }

        public static void SaveSupplierInfo(string name, string address, string phoneNumber)
        {
            new XElement("Supplier",
                         new XElement("Name", name),
                         new XElement("Address", address),
                         new XElement("PhoneNumber", phoneNumber)).Save(PathHelper.SupplierInfoPath);
        }
    }
}
