/*
 * Declares two operations that take safety label data and a WPF Size, one for clipboard output and
 * one for saving, plus an enum naming both targets.
 */
using System.Windows;
using Valrozo.LabelGen.Model;

namespace Valrozo.LabelGen.Presentation
{
    public interface IImageCreationService
    {
        void CreateAndCopyImageToClipboard(SafetyLabelData safetyLabelData, Size size);
        void CreateAndSaveImage(SafetyLabelData safetyLabelData, Size size);
    }

    public enum ImageOutputMode { File, Clipboard }
}
