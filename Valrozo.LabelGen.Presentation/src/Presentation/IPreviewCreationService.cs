/*
 * Declares creation of a WPF Visual preview from a label definition, a leading standard code and a
 * language.
 */
using System.Windows;
using Valrozo.LabelGen.Model;
using System.Windows.Media;

namespace Valrozo.LabelGen.Presentation
{
    public interface IPreviewCreationService
    {
        Visual CreatePreview(LabelDefinition layout, StandardCode leadingStandard, Language primairyLanguage);
    }
}
