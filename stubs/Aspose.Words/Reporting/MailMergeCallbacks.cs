// Stand-in for Aspose.Words (a commercial library, not served), written from the calls of
// Valrozo.ecDeclare.Reporting: the mail merge data source and callback contracts.
namespace Aspose.Words.Reporting
{
    /// <summary>
    /// Records of one mail merge region, named by TableName.
    /// </summary>
    public interface IMailMergeDataSource
    {
        string TableName { get; }

        bool GetValue(string fieldName, out object fieldValue);

        bool MoveNext();
    }

    /// <summary>
    /// Called for each field being merged.
    /// </summary>
    public interface IFieldMergingCallback
    {
        void FieldMerging(FieldMergingArgs args);

        void ImageFieldMerging(ImageFieldMergingArgs args);
    }

    public abstract class FieldMergingArgsBase
    {
        protected FieldMergingArgsBase(Document document, string fieldName, object fieldValue)
        {
            Document = document;
            FieldName = fieldName;
            FieldValue = fieldValue;
        }

        public Document Document { get; private set; }

        public string FieldName { get; private set; }

        public object FieldValue { get; private set; }
    }

    /// <summary>
    /// A text field; its value replaces the field.
    /// </summary>
    public class FieldMergingArgs : FieldMergingArgsBase
    {
        public FieldMergingArgs(Document document, string fieldName, object fieldValue) : base(document, fieldName, fieldValue)
        {
        }
    }

    /// <summary>
    /// An image field; the field is still in the document while the callback runs.
    /// </summary>
    public class ImageFieldMergingArgs : FieldMergingArgsBase
    {
        public ImageFieldMergingArgs(Document document, string fieldName, object fieldValue) : base(document, fieldName, fieldValue)
        {
        }
    }
}
