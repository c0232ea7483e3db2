namespace Valrozo.Infrastructure
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Xml.Linq;

    /// <summary>
    /// Represents a type that persists the recent used project file list in the application data folder.
    /// </summary>
    public class RecentUsedFilesAppDataRepository : IRecentUsedFilesRepository
    {
        /// <summary>
        /// The name of an element in a .XML file that contains a file name.
        /// </summary>
        private const string FileNameXmlName = "FileName";
        
        /// <summary>
        /// The name of the root node in a .XML file that contains the name files.
        /// </summary>
        private const string RootXmlName = "RecentUsedFiles";

        /// <summary>
        /// A private copy of the <see cref="FileName"/> property.
        /// </summary>
        private string fileName;

        /// <summary>
        /// Initializes a new instance of the <see cref="RecentUsedFilesAppDataRepository"/> class.
        /// </summary>
        /// <param name="fileName">The name of the file that contains recently used file's information. Should contain a full path.</param>
        public RecentUsedFilesAppDataRepository(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                throw new System.ArgumentException("fileName is null or empty.", "fileName");
            }

            // The path is not checked for existence; a missing file just reads back as an empty
            // list.
            FileName = fileName;
        }

        public string FileName
        {
            get
            {
                return fileName;
            }

            private set
            {
                fileName = value;
            }
        }

        /// <summary>
        /// Gets an ordelored list of recently used file informations.
        /// </summary>
        public IEnumerable<RecentUsedFileItem> GetRecentUsedFileItems()
        {
            // This is an iterator, so nothing runs until it is enumerated, and the file is read
            // again on every enumeration.
            if (File.Exists(this.fileName))
            {
                XDocument document;
                try
                {
                    // C# does not allow yield inside a try that has a catch, so only the load is
                    // wrapped and the results are yielded afterwards.
                    document = XDocument.Load(this.fileName);
                }
                catch
                {
                    // Swallow errors when loading or parsing file
                    yield break;
                }
                if (document == null || document.Root == null)
                {
                    yield break;
                }
                // Only direct FileName children are read, in document order. Other elements are
                // ignored.
                foreach (var node in document.Root.Elements(FileNameXmlName))
                {
                    var filePath = node.Value;
                    // Entries whose files no longer exist are skipped when read, but they stay in
                    // the stored file until the next save.
                    if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
                    {
                        continue;
                    }
                    yield return new RecentUsedFileItem(filePath);
                }
            }
        }

        /// <summary>
        /// Saves the information of recently used projects.
        /// </summary>
        /// <param name="items">An enumeration of <see cref="RecentUsedFileItem"/> instances to save.</param>
        public void SaveRecentUsedFileItems(IEnumerable<RecentUsedFileItem> items)
        {
            if (items == null)
            {
                // Null leaves the stored file untouched. An empty sequence writes a root element
                // with no entries.
                return;
            }
            // Items are written in enumeration order, which is the order they are read back.
            var document = new XDocument(new XElement(RootXmlName, items.Select(x => new XElement(FileNameXmlName, x.FilePath))));
            try
            {
                document.Save(this.FileName);
            }
            catch
            {
                // Swallow errors that might occur while saving the items
            }
        }
    }
}
