using System;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
namespace Valrozo.Infrastructure
{
    /// <summary>
    /// Class which implements basic xml repository functionalities.
    /// </summary>
    public abstract class XmlRepositoryBase : IRepository
    {
        #region Private Methods

        /// <summary>
        /// Copies the stream.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="target">The target.</param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="source"/> is <see langword="null"/>.
        /// -or-
        /// <paramref name="target"/> is <see langword="null"/>.
        /// </exception>
        private static void CopyStream(Stream source, Stream target)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source", "partStream is null.");
            }

            if (target == null)
            {
                throw new ArgumentNullException("target", "result is null.");
            }

            // The 4096-byte buffer bounds memory use. Only bytesRead bytes are written, so the
            // final partial chunk is copied exactly, for example 10000 bytes become 4096 + 4096 +
            // 1808.
            byte[] buffer = new byte[4096];

            int bytesRead;
            // Copying starts at the source's current position and leaves both streams positioned
            // at their ends.
            while ((bytesRead = source.Read(buffer, 0, 4096)) > 0)
            {
                target.Write(buffer, 0, bytesRead);
            }
        }

        /// <summary>
        /// Checks whether the specified part exists in the package.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="relationshipType">Type of the relationship.</param>
        /// <returns><see langword="true"/> if the specified part exists in the package; otherwise, <see langword="false"/>.</returns>
        /// <exception cref="ArgumentException">
        /// <paramref name="fileName"/> is <see langword="null"/> or empty.
        /// -or-
        /// <paramref name="relationshipType"/> is <see langword="null"/> or empty.
        /// </exception>
        protected static bool CheckIfPartExistsInPackage(string fileName, string relationshipType)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                throw new ArgumentException("fileName is null or empty.", "fileName");
            }

            if (string.IsNullOrEmpty(relationshipType))
            {
                throw new ArgumentException("relationshipType is null or empty.", "relationshipType");
            }

            if (File.Exists(fileName))
            {
                // The package is opened read-only, so this check never modifies the file.
                using (Package package = Package.Open(fileName, FileMode.Open, FileAccess.Read))
                {
                    // Only the first package-level relationship of this type is used; any further
                    // ones are ignored.
                    PackageRelationship relationship = package.GetRelationshipsByType(relationshipType).FirstOrDefault();
                    if (relationship != null)
                    {
                        // The relationship target is resolved against the package root so the
                        // resulting part URI is absolute. A relationship can exist while its part
                        // is missing, and this call detects that case.
                        return package.PartExists(PackUriHelper.ResolvePartUri(new Uri("/", UriKind.Relative), relationship.TargetUri));
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Deletes the specified part from the package.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="relationshipType">Type of the relationship.</param>
        /// <exception cref="ArgumentException">
        /// <paramref name="fileName"/> is <see langword="null"/> or empty.
        /// -or-
        /// <paramref name="relationshipType"/> is <see langword="null"/> or empty.
        /// </exception>
        protected static void DeletePartFromPackage(string fileName, string relationshipType)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                throw new ArgumentException("fileName is null or empty.", "fileName");
            }

            if (string.IsNullOrEmpty(relationshipType))
            {
                throw new ArgumentException("relationshipType is null or empty.", "relationshipType");
            }

            // A missing file or a missing relationship leaves nothing to delete, and the call
            // returns silently.
            if (File.Exists(fileName))
            {
                // The part is deleted together with the package-level relationship that points to
                // it.
                using (Package package = Package.Open(fileName, FileMode.Open, FileAccess.ReadWrite))
                {
                    PackageRelationship relationship = package.GetRelationshipsByType(relationshipType).FirstOrDefault();
                    if (relationship != null)
                    {
                        package.DeletePart(PackUriHelper.ResolvePartUri(new Uri("/", UriKind.Relative), relationship.TargetUri));
                        package.DeleteRelationship(relationship.Id);
                    }
                }
            }
        }

        /// <summary>
        /// Gets the stream from package.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="relationshipType">Type of the relationship.</param>
        /// <returns>The stream from package.</returns>
        /// <exception cref="ArgumentException">
        /// <paramref name="fileName"/> is <see langword="null"/> or empty.
        /// -or-
        /// <paramref name="relationshipType"/> is <see langword="null"/> or empty.
        /// </exception>
        protected static Stream GetStreamFromPackage(string fileName, string relationshipType)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                throw new ArgumentException("fileName is null or empty.", "fileName");
            }

            if (string.IsNullOrEmpty(relationshipType))
            {
                throw new ArgumentException("relationshipType is null or empty.", "relationshipType");
            }

            if (File.Exists(fileName))
            {
                // The part's content is copied into memory because the part stream becomes
                // unusable once the package is disposed at the end of this block.
                using (Package package = Package.Open(fileName, FileMode.Open, FileAccess.Read))
                {
                    PackageRelationship relationship = package.GetRelationshipsByType(relationshipType).FirstOrDefault();
                    if (relationship != null)
                    {
                        // GetPart throws when the part is absent, so the null check below does not
                        // cover a relationship whose target part is missing.
                        PackagePart part = package.GetPart(relationship.TargetUri);
                        if (part != null)
                        {
                            using (Stream stream = part.GetStream())
                            {
                                MemoryStream resultStream = new MemoryStream();
                                CopyStream(stream, resultStream);

                                // The returned stream is rewound to its start; a caller must dispose it.
                                resultStream.Position = 0;
                                return resultStream;
                            }
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Loads the XDocument from package.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="relationshipType">Type of the relationship.</param>
        /// <returns>Loaded <see cref="XDocument"/> from package.</returns>
        /// <exception cref="ArgumentException">
        /// <paramref name="fileName"/> is <see langword="null"/> or empty.
        /// -or-
        /// <paramref name="relationshipType"/> is <see langword="null"/> or empty.
        /// </exception>
        protected static XDocument LoadXDocumentFromPackage(string fileName, string relationshipType)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                throw new ArgumentException("fileName is null or empty.", "fileName");
            }

            if (string.IsNullOrEmpty(relationshipType))
            {
                throw new ArgumentException("relationshipType is null or empty.", "relationshipType");
            }

            if (File.Exists(fileName))
            {
                // The package is opened read-only, so a read-only file can be loaded too.
                using (Package package = Package.Open(fileName, FileMode.Open, FileAccess.Read))
                {
                    PackageRelationship relationship = package.GetRelationshipsByType(relationshipType).FirstOrDefault();
                    if (relationship != null)
                    {
                        PackagePart part = package.GetPart(relationship.TargetUri);
                        if (part != null)
                        {
                            using (Stream stream = part.GetStream())
                            {
                                using (XmlReader reader = XmlReader.Create(stream))
                                {
                                    // The document is fully loaded before the reader, the stream
                                    // and the package are disposed.
                                    return XDocument.Load(reader);
                                }
                            }
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Saves the <see ref="Stream"/> to the package.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="documentPath">The document path.</param>
        /// <param name="relationshipType">Type of the relationship.</param>
        /// <param name="mimeContentType">Type of the MIME content.</param>
        /// <exception cref="ArgumentException">
        /// <paramref name="fileName"/> is <see langword="null"/> or empty.
        /// -or-
        /// <paramref name="documentPath"/> is <see langword="null"/> or empty.
        /// -or-
        /// <paramref name="relationshipType"/> is <see langword="null"/> or empty.
        /// -or-
        /// <paramref name="mimeContentType"/> is <see langword="null"/> or empty.
        /// </exception>
        protected static void SaveStreamToPackage(Stream data, string fileName, string documentPath, string relationshipType, string mimeContentType)
        {
            // Null data makes this a no-op, so the package is not created or changed.
            if (data == null)
            {
                return;
            }

            if (string.IsNullOrEmpty(fileName))
            {
                throw new ArgumentException("fileName is null or empty.", "fileName");
            }

            if (string.IsNullOrEmpty(documentPath))
            {
                throw new ArgumentException("documentPath is null or empty.", "documentPath");
            }

            if (string.IsNullOrEmpty(relationshipType))
            {
                throw new ArgumentException("relationshipType is null or empty.", "relationshipType");
            }

            if (string.IsNullOrEmpty(mimeContentType))
            {
                throw new ArgumentException("mimeContentType is null or empty.", "mimeContentType");
            }

            // OpenOrCreate creates a new package when the file does not exist.
            using (Package package = Package.Open(fileName, FileMode.OpenOrCreate))
            {
                // documentPath must be a relative URI, for example "content/item.xml", which
                // CreatePartUri turns into "/content/item.xml".
                Uri partUri = PackUriHelper.CreatePartUri(new Uri(documentPath, UriKind.Relative));

                // An existing part is deleted and recreated so its old bytes cannot remain after
                // shorter new content, and so the content type can change.
                bool existed = package.PartExists(partUri);
                if (existed)
                {
                    package.DeletePart(partUri);
                }

                PackagePart documentPart = package.CreatePart(partUri, mimeContentType);
                if (documentPart != null)
                {
                    using (Stream stream = documentPart.GetStream())
                    {
                        // Data is copied from its current position onward, so callers must rewind
                        // the stream before calling.
                        CopyStream(data, stream);
                    }
                }

                // Only create a new relationship if the part wasn't deleted before (and hence was non-existing)
                if (!existed)
                {
                    package.CreateRelationship(documentPart.Uri, TargetMode.Internal, relationshipType);
                }
            }
        }

        /// <summary>
        /// Saves the <see cref="XDocument"/> to the package.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="documentPath">The document path.</param>
        /// <param name="relationshipType">Type of the relationship.</param>
        /// <exception cref="ArgumentException">
        /// <paramref name="fileName"/> is <see langword="null"/> or empty.
        /// -or-
        /// <paramref name="documentPath"/> is <see langword="null"/> or empty.
        /// -or-
        /// <paramref name="relationshipType"/> is <see langword="null"/> or empty.
        /// </exception>
        protected static void SaveXDocumentToPackage(XDocument data, string fileName, string documentPath, string relationshipType)
        {
            // As in SaveStreamToPackage, null data leaves the package untouched. The part content
            // type here is always "text/xml".
            if (data == null)
            {
                return;
            }

            if (string.IsNullOrEmpty(fileName))
            {
                throw new ArgumentException("fileName is null or empty.", "fileName");
            }

            if (string.IsNullOrEmpty(documentPath))
            {
                throw new ArgumentException("documentPath is null or empty.", "documentPath");
            }

            if (string.IsNullOrEmpty(relationshipType))
            {
                throw new ArgumentException("relationshipType is null or empty.", "relationshipType");
            }

            using (Package package = Package.Open(fileName, FileMode.OpenOrCreate))
            {
                Uri partUri = PackUriHelper.CreatePartUri(new Uri(documentPath, UriKind.Relative));

                bool existed = package.PartExists(partUri);
                if (existed)
                {
                    package.DeletePart(partUri);
                }

                PackagePart documentPart = package.CreatePart(partUri, "text/xml");
                if (documentPart != null)
                {
                    using (Stream stream = documentPart.GetStream())
                    {
                        // The XML declaration is left out and the output is indented; the writer
                        // is disposed before the part stream so its buffered output is flushed
                        // into the part.
                        XmlWriter itemDocumentWriter = XmlWriter.Create(stream, new XmlWriterSettings { OmitXmlDeclaration = true, Indent = true });
                        using (itemDocumentWriter)
                        {
                            data.WriteTo(itemDocumentWriter);
                        }
                    }
                }

                // Only create a new relationship if the part wasn't deleted before (and hence was non-existing)
                if (!existed)
                {
                    package.CreateRelationship(documentPart.Uri, TargetMode.Internal, relationshipType);
                }
            }
        }

        #endregion
    }
}
