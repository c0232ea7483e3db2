// Stand-in for Aspose.Words (a commercial library, not served), written from the calls of
// Valrozo.ecDeclare.Reporting: tables, rows and cells with the formatting the reporter touches.
namespace Aspose.Words.Tables
{
    public enum CellVerticalAlignment
    {
        Top,
        Center,
        Bottom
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

        internal override void CopyOwnState(Document owner, bool deep)
        {
            RowFormat = new RowFormat { Height = RowFormat.Height };
            base.CopyOwnState(owner, deep);
        }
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

        internal override void CopyOwnState(Document owner, bool deep)
        {
            CellFormat = CellFormat.Clone();
            base.CopyOwnState(owner, deep);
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

        internal CellFormat Clone()
        {
            var copy = (CellFormat)MemberwiseClone();
            copy.Borders = new FormatSwitch { IsSet = Borders.IsSet };
            copy.Shading = new FormatSwitch { IsSet = Shading.IsSet };
            return copy;
        }
    }

    /// <summary>
    /// Borders or shading of a cell: set or cleared (their look is not modelled).
    /// </summary>
    public class FormatSwitch
    {
        public bool IsSet { get; set; }

        public void ClearFormatting()
        {
            IsSet = false;
        }
    }
}
