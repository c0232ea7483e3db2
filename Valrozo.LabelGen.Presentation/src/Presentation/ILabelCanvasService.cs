/*
 * Declares a service that returns a WPF Canvas for a label definition in a given build mode.
 */
using System.Windows;
using System.Windows.Controls;
using Valrozo.LabelGen.Model;

namespace Valrozo.LabelGen.Presentation
{
    public interface ILabelCanvasService
    {
        Canvas GetLabelCanvas(LabelDefinition panel, LabelBuilderMode buildMode);
    }
}
