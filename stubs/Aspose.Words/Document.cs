// Stand-in for Aspose.Words (a commercial library, not served), written from the calls of
// Valrozo.ecDeclare.Reporting: the document, its sections, paragraphs and runs, loading and saving.
// No served package writes the binary Word 97-2003 format, so a .doc is written as RTF, which Word
// opens under a .doc name.
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using Aspose.Words.Fields;
using Aspose.Words.Rendering;
using Aspose.Words.Saving;

namespace Aspose.Words
{
    /// <summary>
    /// The root of the tree: a list of sections. Loads RTF and saves by the file's extension.
    /// </summary>
    public class Document : CompositeNode
    {
        /// <summary>
        /// Loads an RTF file (the only format the stand-in reads).
        /// </summary>
        public Document(string fileName) : base(null)
        {
            BuiltInDocumentProperties = new BuiltInDocumentProperties();
            MailMerge = new MailMerge(this);
            RtfReader.Read(this, File.ReadAllText(fileName, System.Text.Encoding.GetEncoding(1252)));
        }

        public BuiltInDocumentProperties BuiltInDocumentProperties { get; private set; }

        public MailMerge MailMerge { get; private set; }

        public override NodeType NodeType
        {
            get { return NodeType.Document; }
        }

        public NodeCollection Sections
        {
            get { return GetChildNodes(NodeType.Section, false); }
        }

        public Document Clone()
        {
            return (Document)CloneTo(null, true);
        }

        /// <summary>
        /// Copies a node of another document into this one; styles are not modelled, so the
        /// format mode changes nothing.
        /// </summary>
        public Node ImportNode(Node srcNode, bool isImportChildren, ImportFormatMode importFormatMode)
        {
            return srcNode.CloneTo(this, isImportChildren);
        }

        public void Print(PrinterSettings printerSettings)
        {
            using (var printDocument = new AsposeWordsPrintDocument(this))
            {
                if (printerSettings != null) printDocument.PrinterSettings = printerSettings;
                printDocument.Print();
            }
        }

        /// <summary>
        /// Writes the format named by the extension: .docx, .pdf, .html/.htm, .rtf, .doc (as RTF) or .txt.
        /// </summary>
        public void Save(string fileName)
        {
            string extension = Path.GetExtension(fileName).ToLowerInvariant();
            switch (extension)
            {
                case ".docx":
                    DocxWriter.Write(this, fileName);
                    break;
                case ".pdf":
                    PdfWriter.Write(this, fileName);
                    break;
                case ".html":
                case ".htm":
                    Save(fileName, new HtmlSaveOptions(SaveFormat.Html));
                    break;
                case ".rtf":
                case ".doc":
                    File.WriteAllText(fileName, RtfWriter.Write(this), System.Text.Encoding.ASCII);
                    break;
                case ".txt":
                    File.WriteAllText(fileName, string.Concat(Sections.Cast<Section>().SelectMany(x => x.Body.OfType<Paragraph>()).Select(x => x.GetText() + Environment.NewLine)), System.Text.Encoding.UTF8);
                    break;
                default:
                    throw new NotSupportedException(string.Format("Saving as '{0}' is not supported.", extension));
            }
        }

        public void Save(string fileName, HtmlSaveOptions saveOptions)
        {
            File.WriteAllText(fileName, HtmlWriter.Write(this, saveOptions), saveOptions.Encoding);
        }

        /// <summary>
        /// Merge fields keep their merged text and no other field kind is modelled, so there is
        /// nothing to recompute.
        /// </summary>
        public void UpdateFields()
        {
        }

        /// <summary>
        /// Pages are laid out when they are printed or written, so nothing is cached here.
        /// </summary>
        public void UpdatePageLayout()
        {
        }

        internal override void CopyOwnState(Document owner, bool deep)
        {
            MailMerge = new MailMerge(this);
            base.CopyOwnState(this, deep);
        }
    }

    /// <summary>
    /// A section: a body and its headers.
    /// </summary>
    public class Section : CompositeNode
    {
        public Section(Document document) : base(document)
        {
            AppendChild(new Body(document));
        }

        public Body Body
        {
            get { return (Body)Children.First(x => x is Body); }
        }

        public HeaderFooterCollection HeadersFooters
        {
            get { return new HeaderFooterCollection(this); }
        }

        public override NodeType NodeType
        {
            get { return NodeType.Section; }
        }

        /// <summary>
        /// Appends copies of the body content of another section to this body.
        /// </summary>
        public void AppendContent(Section sourceSection)
        {
            foreach (Node node in sourceSection.Body)
                Body.AppendChild(node.CloneTo(Document, true));
        }
    }

    /// <summary>
    /// The main text of a section.
    /// </summary>
    public class Body : CompositeNode
    {
        public Body(Document document) : base(document)
        {
        }

        public Paragraph FirstParagraph
        {
            get { return (Paragraph)Children.FirstOrDefault(x => x is Paragraph); }
        }

        public override NodeType NodeType
        {
            get { return NodeType.Body; }
        }
    }

    public enum HeaderFooterType
    {
        HeaderEven,
        HeaderPrimary,
        HeaderFirst
    }

    /// <summary>
    /// A header of a section.
    /// </summary>
    public class HeaderFooter : CompositeNode
    {
        public HeaderFooter(Document document, HeaderFooterType headerFooterType) : base(document)
        {
            HeaderFooterType = headerFooterType;
        }

        public HeaderFooterType HeaderFooterType { get; private set; }

        public override NodeType NodeType
        {
            get { return NodeType.HeaderFooter; }
        }
    }

    /// <summary>
    /// The headers of one section.
    /// </summary>
    public class HeaderFooterCollection : NodeCollection
    {
        private readonly Section section;

        internal HeaderFooterCollection(Section section) : base(section, NodeType.HeaderFooter, false)
        {
            this.section = section;
        }

        public HeaderFooter this[HeaderFooterType headerFooterType]
        {
            get { return section.Children.OfType<HeaderFooter>().FirstOrDefault(x => x.HeaderFooterType == headerFooterType); }
        }
    }

    public enum ParagraphAlignment
    {
        Left,
        Center,
        Right
    }

    /// <summary>
    /// A paragraph: runs, field characters and shapes.
    /// </summary>
    public class Paragraph : CompositeNode
    {
        public Paragraph(Document document) : base(document)
        {
            ParagraphFormat = new ParagraphFormat();
        }

        /// <summary>
        /// Lists are not read, so no paragraph is a list item.
        /// </summary>
        public bool IsListItem { get; }

        public override NodeType NodeType
        {
            get { return NodeType.Paragraph; }
        }

        public ParagraphFormat ParagraphFormat { get; private set; }

        /// <summary>
        /// The text shown: field codes left out.
        /// </summary>
        public override string GetText()
        {
            return string.Concat(VisibleChildren().Select(x => x.GetText()));
        }

        /// <summary>
        /// The children that show: field characters and the runs of field codes left out.
        /// </summary>
        internal IEnumerable<Node> VisibleChildren()
        {
            bool inCode = false;
            foreach (Node node in Children.ToList())
            {
                if (node is FieldStart) inCode = true;
                else if (node is FieldSeparator) inCode = false;
                else if (!inCode && !(node is FieldChar)) yield return node;
            }
        }
    }

    public class ParagraphFormat
    {
        public ParagraphAlignment Alignment { get; set; }

        public Style Style { get; set; }
    }

    /// <summary>
    /// A paragraph style; styles are not modelled.
    /// </summary>
    public class Style
    {
    }

    /// <summary>
    /// Character formatting of a run.
    /// </summary>
    public class Font
    {
        public Font()
        {
            Name = "Times New Roman";
            Size = 12;
        }

        public bool Bold { get; set; }

        public string Name { get; set; }

        public double Size { get; set; }
    }

    /// <summary>
    /// A piece of text with one formatting.
    /// </summary>
    public class Run : Node
    {
        public Run(Document document, string text) : base(document)
        {
            Text = text;
            Font = new Font();
        }

        public Font Font { get; internal set; }

        public override NodeType NodeType
        {
            get { return NodeType.Run; }
        }

        public string Text { get; set; }

        public override string GetText()
        {
            return Text;
        }
    }

    public static class ControlChar
    {
        public const string PageBreak = "\f";
    }

    public enum ImportFormatMode
    {
        UseDestinationStyles
    }

    public enum SaveFormat
    {
        Html
    }

    /// <summary>
    /// The document properties the writers put into the saved file.
    /// </summary>
    public class BuiltInDocumentProperties
    {
        public string Author { get; set; }

        public string Company { get; set; }

        public string Keywords { get; set; }

        public string NameOfApplication { get; set; }

        public string Title { get; set; }
    }

    /// <summary>
    /// Takes whatever licence it is handed, including none; the stand-in has no licensing.
    /// </summary>
    public class License
    {
        public void SetLicense(Stream stream)
        {
        }
    }
}
