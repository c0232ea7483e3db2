// Stand-in for Aspose.Words (a commercial library, not served), written from the calls of
// Valrozo.ecDeclare.Reporting: tables, rows and cells with the formatting the reporter touches.
// The shipped template holds no table, so none is read or written.
namespace Aspose.Words.Tables
{
    public enum CellVerticalAlignment
    {
        Top
    }

    public class Table : CompositeNode
    {
        public Table(Document document) : base(document)
        {
        }

        public override NodeType NodeType
        {
            get { return NodeType.Table; }
        }
    }

    public class Row : CompositeNode
    {
        public Row(Document document) : base(document)
        {
            RowFormat = new RowFormat();
        }

        public override NodeType NodeType
        {
            get { return NodeType.Row; }
        }

        public RowFormat RowFormat { get; private set; }
    }

    public class RowFormat
    {
        /// <summary>
        /// Row height in points; 0 lets the row grow with its content.
        /// </summary>
        public double Height { get; set; }
    }

    public class Cell : CompositeNode
    {
        public Cell(Document document) : base(document)
        {
            CellFormat = new CellFormat();
        }

        public CellFormat CellFormat { get; private set; }

        public override NodeType NodeType
        {
            get { return NodeType.Cell; }
        }

        public Row ParentRow
        {
            get { return ParentNode as Row; }
        }
    }

    /// <summary>
    /// Cell formatting; sizes in points.
    /// </summary>
    public class CellFormat
    {
        public CellFormat()
        {
            Borders = new FormatSwitch();
            Shading = new FormatSwitch();
        }

        public FormatSwitch Borders { get; private set; }

        public double BottomPadding { get; set; }

        public bool FitText { get; set; }

        public double LeftPadding { get; set; }

        public double RightPadding { get; set; }

        public FormatSwitch Shading { get; private set; }

        public double TopPadding { get; set; }

        public CellVerticalAlignment VerticalAlignment { get; set; }

        public double Width { get; set; }

        public bool WrapText { get; set; }
    }

    /// <summary>
    /// Borders or shading of a cell; their look is not modelled, so clearing changes nothing.
    /// </summary>
    public class FormatSwitch
    {
        public void ClearFormatting()
        {
        }
    }
}
