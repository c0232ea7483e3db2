/*
 * Base for layout regions: boundary rectangle plus colour-info and data identifiers.
 */
namespace Valrozo.LabelGen
{
    using System.Windows;

    public abstract class LayoutPart
    {
        public Rect Boundary { get; set; }

        public string ColorInfoId { get; set; }

        public string DataId { get; set; }
    }
}
