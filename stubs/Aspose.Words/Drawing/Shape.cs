// Stand-in for Aspose.Words (a commercial library, not served), written from the calls of
// Valrozo.ecDeclare.Reporting: shapes (pictures, text boxes and the watermark's text art).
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
        Column,
        Page
    }

    public enum RelativeVerticalPosition
    {
        Paragraph,
        Page
    }

    public enum WrapType
    {
        Inline,
        None
    }

    public enum HorizontalAlignment
    {
        None,
        Left,
        Center,
        Right
    }

    public enum VerticalAlignment
    {
        None,
        Top,
        Center,
        Bottom
    }

    /// <summary>
    /// A drawing object in a paragraph; sizes in points, the rotation in degrees.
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
            WrapType = WrapType.Inline;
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

        public override string GetText()
        {
            return ShapeType == ShapeType.TextPlainText ? TextPath.Text ?? string.Empty : base.GetText();
        }

        internal override void CopyOwnState(Document owner, bool deep)
        {
            Fill = new Fill { Color = Fill.Color, Opacity = Fill.Opacity };
            Stroke = new Stroke { Opacity = Stroke.Opacity };
            TextBox = (TextBox)TextBox.MemberwiseCopy();
            TextPath = (TextPath)TextPath.MemberwiseCopy();
            base.CopyOwnState(owner, deep);
        }
    }

    public class Fill
    {
        public Fill()
        {
            Color = Color.White;
            Opacity = 1;
        }

        public Color Color { get; set; }

        public double Opacity { get; set; }
    }

    public class Stroke
    {
        public Stroke()
        {
            Opacity = 1;
        }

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

        internal object MemberwiseCopy()
        {
            return MemberwiseClone();
        }
    }

    /// <summary>
    /// The text and font of a text-art shape.
    /// </summary>
    public class TextPath
    {
        public string FontFamily { get; set; }

        public string Text { get; set; }

        internal object MemberwiseCopy()
        {
            return MemberwiseClone();
        }
    }

    /// <summary>
    /// Named by the reporter's using directives only; none of its members is called.
    /// </summary>
    public class Rectangle
    {
    }
}
