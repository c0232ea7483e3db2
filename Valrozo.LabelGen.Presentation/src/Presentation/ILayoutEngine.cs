/*
 * Declares the step that computes a LabelLayout from a LabelDefinition, the input that
 * ILabelBuilder.Build takes.
 */
using Valrozo.LabelGen.Model;

namespace Valrozo.LabelGen.Presentation
{
    public interface ILayoutEngine
    {
        LabelLayout Layout(LabelDefinition label);
    }
}
