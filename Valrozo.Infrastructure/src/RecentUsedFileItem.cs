using System;
using System.IO;

namespace Valrozo.Infrastructure
{
    /// <summary>
    /// Defines the information used to display a file item in the 
    /// RecentUsedFilesService.
    /// </summary>
    public class RecentUsedFileItem
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of RecentUsedFileItem class.
        /// </summary>
        /// <param name="filePath">The path to the file in the recent used
        /// file list.</param>
        public RecentUsedFileItem(string filePath)
        {
            // An empty path is rejected because FileName and list matching both depend on a real
            // path.
            if (String.IsNullOrEmpty(filePath))
            {
                throw new ArgumentException("filePath is null or empty.",
                    "filePath");
            }

            // A fresh id per instance, 32 hex digits without dashes, so re-adding the same path
            // yields a new id.
            this.Id = Guid.NewGuid().ToString().Replace("-", String.Empty);
            this.FilePath = filePath;
        }

        #endregion Constructors


        #region Public properties

        /// <summary>
        /// Derived on each read from FilePath, e.g. "C:\docs\a.txt" gives "a.txt".
        /// </summary>
        public string FileName
        {
            get
            {
                return Path.GetFileName(this.FilePath);
            }
        }

        public string FilePath
        {
            get;
            private set;
        }

        public string Id
        {
            get;
            private set;
        }

        #endregion Public properties
    }
}
