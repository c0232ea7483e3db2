// Stand-in for Aspose.Words (a commercial library, not served), written from the calls of
// Valrozo.ecDeclare.Reporting: shapes (pictures and the watermark's text art).
using System.Drawing;

namespace Aspose.Words.Drawing
{
    public enum ShapeType
    {
        Image,
        TextBox,
        TextPlainText
    }

    public enum RelativeHorizontalPosition
    {
        Page
    }

    public enum RelativeVerticalPosition
    {
        Page
    }

    public enum WrapType
    {
        None
    }

    public enum HorizontalAlignment
    {
        Right
    }

    public enum VerticalAlignment
    {
        Center
    }

    /// <summary>
    /// A drawing object in a paragraph; sizes in points, the rotation in degrees. The writers
    /// draw a picture inline and text art across the middle of the page, whatever its position
    /// and wrapping.
    /// </summary>
    public class Shape : CompositeNode
    {
        public Shape(Document document, ShapeType shapeType) : base(document)
        {
            ShapeType = shapeType;
            Fill = new Fill();
            Stroke = new Stroke();
            TextBox = new TextBox();
            TextPath = new TextPath();
        }

        public Fill Fill { get; private set; }

        public double Height { get; set; }

        public HorizontalAlignment HorizontalAlignment { get; set; }

        /// <summary>
        /// The picture of an image shape, as PNG bytes.
        /// </summary>
        public byte[] ImageBytes { get; set; }

        public override NodeType NodeType
        {
            get { return NodeType.Shape; }
        }

        public RelativeHorizontalPosition RelativeHorizontalPosition { get; set; }

        public RelativeVerticalPosition RelativeVerticalPosition { get; set; }

        public double Rotation { get; set; }

        public ShapeType ShapeType { get; private set; }

        public Stroke Stroke { get; private set; }

        public Color StrokeColor { get; set; }

        public TextBox TextBox { get; private set; }

        public TextPath TextPath { get; private set; }

        public VerticalAlignment VerticalAlignment { get; set; }

        public double Width { get; set; }

        public WrapType WrapType { get; set; }
    }

    public class Fill
    {
        public Color Color { get; set; }

        public double Opacity { get; set; }
    }

    public class Stroke
    {
        public double Opacity { get; set; }
    }

    /// <summary>
    /// Inner margins of a text box, in points.
    /// </summary>
    public class TextBox
    {
        public double InternalMarginBottom { get; set; }

        public double InternalMarginLeft { get; set; }

        public double InternalMarginRight { get; set; }

        public double InternalMarginTop { get; set; }
    }

    /// <summary>
    /// The text and font of a text-art shape.
    /// </summary>
    public class TextPath
    {
        public string FontFamily { get; set; }

        public string Text { get; set; }
    }

    /// <summary>
    /// Named by the reporter's using directives only; none of its members is called.
    /// </summary>
    public class Rectangle
    {
    }
}
