/*
 * Wraps the Windows Forms open and save file dialogs and remembers the last folder used for three
 * kinds of file: base images, exported images and projects. Each Get…Location method passes a
 * filter and the remembered folder to GetOpenLocation or GetSaveLocation. If the returned path
 * names an existing file, it stores that file's directory so the next dialog of the same kind
 * opens there. The remembered folders live in static fields shared by every caller for the life of
 * the process. A cancelled dialog returns null and leaves the remembered folder unchanged.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Valrozo.LabelGen.Infrastructure.UI
{
    public static class FileDialogHelper
    {
        /// <summary>
        /// Stored without a dot because it serves both as the "*.lgf" filter pattern and as the
        /// dialog's DefaultExt.
        /// </summary>
        const string STR_ProjectExtention = "lgf";
        /// <summary>
        /// Semicolon-separated patterns, placed after the "|" of a filter string, so that one
        /// filter entry matches all of these image types.
        /// </summary>
        const string STR_SupportedImageFiles = "*.png;*.bmp;*.gif;*.jpg;*.tif;*.wmp";
        static string lastBaseImageLocation;
        static string lastExportImageLocation;
        static string lastProjectLocation;

        /// <summary>
        /// Project dialogs start in the user's documents folder; both image dialogs start in the
        /// user's Pictures folder.
        /// </summary>
        static FileDialogHelper()
        {
            lastProjectLocation = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            lastBaseImageLocation = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
            lastExportImageLocation = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
        }

        public static string GetImageOpenLocation()
        {
            // Passing null as the extension selects the plain OpenFileDialog branch, which adds no
            // extension.
            string returnValue = GetOpenLocation("Afbeeldingen|" + STR_SupportedImageFiles, null, lastBaseImageLocation);

            // IsValidPath is false for null, so a cancelled dialog leaves the last folder as it
            // was.
            if (IsValidPath(returnValue))
            {
                lastBaseImageLocation = Path.GetDirectoryName(returnValue);
            }

            return returnValue;
        }

        /// <summary>
        /// The caller supplies the filter. No default extension is set, so the name keeps whatever
        /// extension the user typed.
        /// </summary>
        public static string GetImageSaveLocation(string filter)
        {
            string returnValue = GetSaveLocation(filter, null, lastExportImageLocation, null);

            // For a save, the file usually does not exist yet, so the folder is remembered only
            // when an existing file was chosen, for example one the user agreed to overwrite.
            if (IsValidPath(returnValue))
            {
                lastExportImageLocation = Path.GetDirectoryName(returnValue);
            }

            return returnValue;
        }

        public static string GetImageSaveLocation()
        {
            // A name typed without an extension gets .png, so the image is always written.
            string returnValue = GetSaveLocation("Afbeeldingen|" + STR_SupportedImageFiles, "png", lastExportImageLocation, null);

            if (IsValidPath(returnValue))
            {
                lastExportImageLocation = Path.GetDirectoryName(returnValue);
            }

            return returnValue;
        }

        /// <summary>
        /// The two branches differ only in AddExtension and DefaultExt. A null or empty extension
        /// takes the first branch. Because CheckFileExists is set, any path returned named an
        /// existing file when it was picked.
        /// </summary>
        public static string GetOpenLocation(string filter, string defaultExtention, string initialPath)
        {
            if (string.IsNullOrEmpty(defaultExtention))
            {
                // The using block disposes the dialog whether or not a file was chosen.
                using (OpenFileDialog openDialog = new OpenFileDialog
                {
                    CheckFileExists = true,
                    CheckPathExists = true,
                    Multiselect = false,
                    InitialDirectory = initialPath,
                    Filter = filter
                })
                {
                    if (openDialog.ShowDialog() == DialogResult.OK)
                    {
                        return openDialog.FileName;
                    }
                }
            }
            else
            {
                using (OpenFileDialog openDialog = new OpenFileDialog
                {
                    CheckFileExists = true,
                    CheckPathExists = true,
                    Multiselect = false,
                    InitialDirectory = initialPath,
                    AddExtension = true,
                    DefaultExt = defaultExtention,
                    Filter = filter
                })
                {
                    if (openDialog.ShowDialog() == DialogResult.OK)
                    {
                        return openDialog.FileName;
                    }
                }
            }

            // Reached whenever the dialog does not end with OK.
            return null;
        }

        public static string GetProjectOpenLocation()
        {
            string returnValue = GetOpenLocation(
                "Project bestanden|*." + STR_ProjectExtention,
                STR_ProjectExtention,
                lastProjectLocation);

            if (IsValidPath(returnValue))
            {
                lastProjectLocation = Path.GetDirectoryName(returnValue);
            }

            return returnValue;
        }

        /// <summary>
        /// The optional path is placed in the file-name box, so the dialog opens with a suggested
        /// name.
        /// </summary>
        public static string GetProjectSaveLocation(string path = null)
        {
            string returnValue = GetSaveLocation(
                "Project bestanden|*." + STR_ProjectExtention,
                STR_ProjectExtention,
                lastProjectLocation,
                path);

            if (IsValidPath(returnValue))
            {
                lastProjectLocation = Path.GetDirectoryName(returnValue);
            }

            return returnValue;
        }

        /// <summary>
        /// OverwritePrompt makes the dialog ask before it returns the name of an existing file.
        /// ValidateNames rejects names that are not valid file names.
        /// </summary>
        public static string GetSaveLocation(string filter, string defaultExtention, string initialDirectory, string initialFileName = null)
        {
            if (string.IsNullOrEmpty(defaultExtention))
            {
                using (SaveFileDialog saveDialog = new SaveFileDialog
                {
                    CheckPathExists = true,
                    OverwritePrompt = true,
                    ValidateNames = true,
                    FileName = initialFileName,
                    InitialDirectory = initialDirectory,
                    Filter = filter
                })
                {
                    if (saveDialog.ShowDialog() == DialogResult.OK)
                    {
                        return saveDialog.FileName;
                    }
                }
            }
            else
            {
                // With AddExtension and DefaultExt set, a name such as "label" typed without an
                // extension comes back as "label.lgf" when the extension is "lgf".
                using (SaveFileDialog saveDialog = new SaveFileDialog
                {
                    CheckPathExists = true,
                    AddExtension = true,
                    OverwritePrompt = true,
                    ValidateNames = true,
                    FileName = initialFileName,
                    InitialDirectory = initialDirectory,
                    Filter = filter,
                    DefaultExt = defaultExtention
                })
                {
                    if (saveDialog.ShowDialog() == DialogResult.OK)
                    {
                        return saveDialog.FileName;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns false for null, for an empty string, for a missing file and for a directory,
        /// because File.Exists is false for directories.
        /// </summary>
        public static bool IsValidPath(string filename)
        {
            if (!string.IsNullOrEmpty(filename) && File.Exists(filename))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
