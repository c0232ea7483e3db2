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
        protected FieldChar(Document document, FieldType fieldType) : base(document)
        {
            FieldType = fieldType;
        }

        public FieldType FieldType { get; internal set; }
    }

    public class FieldStart : FieldChar
    {
        public FieldStart(Document document, FieldType fieldType) : base(document, fieldType)
        {
        }

        public override NodeType NodeType
        {
            get { return NodeType.FieldStart; }
        }
    }

    public class FieldSeparator : FieldChar
    {
        public FieldSeparator(Document document, FieldType fieldType) : base(document, fieldType)
        {
        }

        public override NodeType NodeType
        {
            get { return NodeType.FieldSeparator; }
        }
    }

    public class FieldEnd : FieldChar
    {
        public FieldEnd(Document document, FieldType fieldType) : base(document, fieldType)
        {
        }

        public override NodeType NodeType
        {
            get { return NodeType.FieldEnd; }
        }
    }
}
