/*
 * Loads and saves lists of directives, standards and specifications as XML files of Item elements,
 * with each document type mapped to its own file path. The two load methods pick a path, return an
 * empty list when the file does not exist, and turn every Item into a typed document through
 * CreateNewItem. SaveUserDefined writes the user-defined file back in the same layout, so a saved
 * file can be reloaded by LoadUserDefined. Application-defined data is read only for directives
 * and standards, while user-defined data covers all three types.
 */
namespace Valrozo.ecDeclare.Infrastructure.Repositories
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Collections.Generic;

    using System.Xml.Linq;

    using Model;

    using Valrozo.Infrastructure;

    using TranslatableText = Model.TranslatableText;

    public class DocumentRepository : IDocumentRepository
    {
        public IList<DocumentBase> LoadApplicationDefined(DocumentType documentType)
        {
            string path = null;

            // Specification shares the default branch, so requesting application-defined
            // specifications throws ArgumentException just like an unknown value.
            switch (documentType)
            {
                case DocumentType.Directive:
                    path = PathHelper.ApplicationDefinedDirectivesPath;
                    break;

                case DocumentType.Standard:
                    path = PathHelper.ApplicationDefinedStandardsPath;
                    break;

                case DocumentType.Specification:
                default:
                    throw new ArgumentException("unknown documentType", "documentType");
            }

            // A missing file is not an error: the caller gets a new, empty list.
            if (!File.Exists(path))
                return new List<DocumentBase>();

            var doc = XDocument.Load(path);
            // Descendants matches Item elements at any depth, not only direct children of the
            // root.
            var items = doc.Descendants("Item").Select(item => CreateNewItem(documentType, item));
            return items.ToList();
        }

        public IList<DocumentBase> LoadUserDefined(DocumentType documentType)
        {
            string path = null;

            switch (documentType)
            {
                case DocumentType.Directive:
                    path = PathHelper.CustomDefinedDirectivesPath;
                    break;

                case DocumentType.Standard:
                    path = PathHelper.CustomDefinedStandardsPath;
                    break;

                case DocumentType.Specification:
                    path = PathHelper.CustomDefinedSpecificationsPath;
                    break;

                default:
                    throw new ArgumentException("unknown documentType", "documentType");
            }

            if (!File.Exists(path))
                return new List<DocumentBase>();

            var doc = XDocument.Load(path);
            // Uses the same parsing as LoadApplicationDefined, so both kinds of file share one
            // Item layout.
            var items = doc.Descendants("Item").Select(item => CreateNewItem(documentType, item));
            return items.ToList();
        }

        /// <summary>
        /// Replaces the whole file at the chosen path with the given list, so documents left out of
        /// the list are gone after the save. A null list throws when the query is built.
        /// </summary>
        public void SaveUserDefined(DocumentType documentType, IList<DocumentBase> documents)
        {
            string path = null;

            switch (documentType)
            {
                case DocumentType.Directive:
                    path = PathHelper.CustomDefinedDirectivesPath;
                    break;

                case DocumentType.Standard:
                    path = PathHelper.CustomDefinedStandardsPath;
                    break;

                case DocumentType.Specification:
                    path = PathHelper.CustomDefinedSpecificationsPath;
                    break;

                default:
                    throw new ArgumentException("unknown documentType", "documentType");
            }

            // Any exception during the build or the save is passed on to the caller, so a failed
            // write is not mistaken for success.
            // Only valid documents are written. AlternativeNumber is written only for
            // standards.
            new XDocument(new XElement("Items",
                                       from document in documents
                                       where document.IsValid
                                       select
                                           new XElement("Item", document.Id.CreateXAttribute("id"),
                                                        document.TitleNumber.CreateXElement("TitleNumber"),
                                                        document.TitleText.CreateXElement("TitleText"),
                                                        document.PublicationNumber.CreateXElement("PublicationNumber"),
                                                        document is Standard
                                                            ? document.AlternativeNumber.CreateXElement("AlternativeNumber")
                                                            : null))).Save(path);
        }

        /// <summary>
        /// Builds one typed document from an Item. Every child element is optional, since a missing
        /// one reads back as an empty TranslatableText.
        /// </summary>
        private static DocumentBase CreateNewItem(DocumentType documentType, XElement item)
        {
            DocumentBase result;

            var titleNumber = item.ReadElementAsTranslatableText("TitleNumber");
            var titleText = item.ReadElementAsTranslatableText("TitleText");
            var publNumber = item.ReadElementAsTranslatableText("PublicationNumber");

            switch (documentType)
            {
                case DocumentType.Directive:
                    result = new Directive(titleNumber, titleText, publNumber);
                    break;

                case DocumentType.Standard:
                    result = new Standard(titleNumber, titleText, publNumber);
                    // Only standards carry AlternativeNumber, matching SaveUserDefined, which
                    // writes it only for Standard instances.
                    result.AlternativeNumber = item.ReadElementAsTranslatableText("AlternativeNumber");
                    break;

                case DocumentType.Specification:
                    result = new Specification(titleNumber, titleText, publNumber);
                    break;

                default:
                    throw new ArgumentException("unknown documentType", "documentType");
            }

            var id = item.ReadAttributeAsString("id");
            // An Item without an id gets a fresh GUID, which differs on each load until the list
            // is saved. For example, id="D-7" is kept as is, while an absent or empty id becomes a
            // new random GUID string.
            result.Id = !string.IsNullOrEmpty(id) ? id : Guid.NewGuid().ToString();
            return result;
        }
    }
}
