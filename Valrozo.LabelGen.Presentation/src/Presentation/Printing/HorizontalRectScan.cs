/*
 * Defines enums that classify label areas as skip, print or empty, and rectangle positions as
 * inner or outer.
 */
using System.Windows;

namespace Valrozo.LabelGen.Presentation.Printing
{
    public enum LabelAreaType
    {
        Skip,
        Print,
        Empty
    }

    public enum RectPosition
    {
        Inner,
        Outer
    }
}
