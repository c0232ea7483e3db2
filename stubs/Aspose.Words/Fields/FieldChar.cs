// Stand-in for Aspose.Words (a commercial library, not served), written from the calls of
// Valrozo.ecDeclare.Reporting: the characters that mark a field inside a paragraph.
namespace Aspose.Words.Fields
{
    public enum FieldType
    {
        FieldNone,
        FieldMergeField
    }

    /// <summary>
    /// A field is FieldStart, the runs of its code, FieldSeparator, the runs of its result and
    /// FieldEnd, all siblings in one paragraph.
    /// </summary>
    public abstract class FieldChar : Node
    {
        internal FieldChar(Document document) : base(document)
        {
        }
    }

    public class FieldStart : FieldChar
    {
        internal FieldStart(Document document) : base(document)
        {
        }

        public FieldType FieldType { get; internal set; }

        /// <summary>
        /// The name a MERGEFIELD code gives, read with the code.
        /// </summary>
        internal string MergeFieldName { get; set; }

        public override NodeType NodeType
        {
            get { return NodeType.FieldStart; }
        }
    }

    public class FieldSeparator : FieldChar
    {
        internal FieldSeparator(Document document) : base(document)
        {
        }

        public override NodeType NodeType
        {
            get { return NodeType.FieldSeparator; }
        }
    }

    public class FieldEnd : FieldChar
    {
        internal FieldEnd(Document document) : base(document)
        {
        }

        public override NodeType NodeType
        {
            get { return NodeType.FieldEnd; }
        }
    }
}
