using Valrozo.LabelGen.Model;

namespace Valrozo.LabelGen.Presentation
{
    /// <summary>
    /// Label properties for pictogram labels. A pictogram label carries no text, so only the
    /// reorder information is edited.
    /// </summary>
    public class PictogramLabelPropertiesViewModel : LabelPropertiesViewModelBase
    {
    }
}
