using Microsoft.Practices.Prism.Events;

namespace Valrozo.LabelGen.Infrastructure.UI
{
    /// <summary>
    /// Event for changing the workspace, based on the type of label part the user want's to edit.
    /// </summary>
    public class ShowEditorForLabelPartEvent : CompositePresentationEvent<string>
    {
    }
}
