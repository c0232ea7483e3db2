/*
 * Adds horizontal and vertical content alignment to layout parts that draw foreground content.
 */
namespace Valrozo.LabelGen
{
    using System.Windows;

    public abstract class ForegroundLayoutPart : LayoutPart
    {
        public HorizontalAlignment HorizontalContentAlignment { get; set; }

        public VerticalAlignment VerticalContentAlignment { get; set; }
    }
}
