// Stand-in for Aspose.Words (a commercial library, not served), written from the calls of
// Valrozo.ecDeclare.Reporting: a cursor in a document that inserts content.
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using Aspose.Words.Drawing;

namespace Aspose.Words
{
    /// <summary>
    /// Starts in the document's first paragraph.
    /// </summary>
    public class DocumentBuilder
    {
        private readonly Document document;
        private Node insertBefore;

        public DocumentBuilder(Document document)
        {
            this.document = document;
            CurrentParagraph = (Paragraph)document.GetChild(NodeType.Paragraph, 0, true);
            Font = new Font();
        }

        public Paragraph CurrentParagraph { get; private set; }

        public Font Font { get; private set; }

        public ParagraphFormat ParagraphFormat
        {
            get { return CurrentParagraph.ParagraphFormat; }
        }

        /// <summary>
        /// Inserts the picture at the cursor, sized in points.
        /// </summary>
        public Shape InsertImage(Image image, double width, double height)
        {
            var shape = new Shape(document, ShapeType.Image) { Width = width, Height = height };
            using (var stream = new MemoryStream())
            {
                image.Save(stream, ImageFormat.Png);
                shape.ImageBytes = stream.ToArray();
            }
            CurrentParagraph.InsertBefore(shape, insertBefore);
            return shape;
        }

        /// <summary>
        /// Moves to the first merge field of that name and removes the field; false if none.
        /// </summary>
        public bool MoveToMergeField(string fieldName)
        {
            MergeField field = MergeField.Find(document).FirstOrDefault(x => MergeField.SameName(x.Name, fieldName));
            if (field == null) return false;

            CurrentParagraph = (Paragraph)field.Start.ParentNode;
            insertBefore = field.End.NextSibling;
            field.Remove();
            return true;
        }
    }
}
