// Stand-in for Aspose.Words (a commercial library, not served), written from the calls of
// Valrozo.ecDeclare.Reporting: the document, its sections, paragraphs and runs, loading and saving.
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
        public Document() : base(null)
        {
            BuiltInDocumentProperties = new BuiltInDocumentProperties();
            MailMerge = new MailMerge(this);
        }

        /// <summary>
        /// Loads an RTF file (the only format the stand-in reads).
        /// </summary>
        public Document(string fileName) : this()
        {
            if (!File.Exists(fileName)) throw new FileNotFoundException("The document file does not exist.", fileName);
            string text = File.ReadAllText(fileName, System.Text.Encoding.GetEncoding(1252));
            if (!text.TrimStart().StartsWith(@"{\rtf", StringComparison.Ordinal))
                throw new NotSupportedException("Only RTF documents can be loaded.");
            RtfReader.Read(this, text);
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
        /// Writes the format named by the extension: .docx, .pdf, .html/.htm, .rtf or .txt.
        /// </summary>
        public void Save(string fileName)
        {
            string extension = (Path.GetExtension(fileName) ?? string.Empty).ToLowerInvariant();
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
                    File.WriteAllText(fileName, RtfWriter.Write(this), System.Text.Encoding.ASCII);
                    break;
                case ".txt":
                    File.WriteAllText(fileName, PlainText(), System.Text.Encoding.UTF8);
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
            BuiltInDocumentProperties = BuiltInDocumentProperties.Clone();
            MailMerge = new MailMerge(this);
            base.CopyOwnState(this, deep);
        }

        /// <summary>
        /// Paragraph texts, one a line; page breaks become form feeds.
        /// </summary>
        internal string PlainText()
        {
            var text = new System.Text.StringBuilder();
            foreach (Section section in Sections)
                foreach (Paragraph paragraph in section.Body.GetChildNodes(NodeType.Paragraph, true))
                    text.AppendLine(paragraph.GetText());
            return text.ToString();
        }
    }

    /// <summary>
    /// A section: a body and its headers and footers.
    /// </summary>
    public class Section : CompositeNode
    {
        public Section(Document document) : base(document)
        {
            AppendChild(new Body(document));
        }

        public Body Body
        {
            get { return (Body)Children.FirstOrDefault(x => x is Body); }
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
        FooterEven,
        FooterPrimary,
        HeaderFirst,
        FooterFirst
    }

    /// <summary>
    /// A header or footer of a section.
    /// </summary>
    public class HeaderFooter : CompositeNode
    {
        public HeaderFooter(Document document, HeaderFooterType headerFooterType) : base(document)
        {
            HeaderFooterType = headerFooterType;
        }

        public HeaderFooterType HeaderFooterType { get; private set; }

        public bool IsHeader
        {
            get { return HeaderFooterType == HeaderFooterType.HeaderPrimary || HeaderFooterType == HeaderFooterType.HeaderFirst || HeaderFooterType == HeaderFooterType.HeaderEven; }
        }

        public override NodeType NodeType
        {
            get { return NodeType.HeaderFooter; }
        }
    }

    /// <summary>
    /// The headers and footers of one section.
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
        Right,
        Justify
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

        public bool IsListItem { get; internal set; }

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
            var inCode = new Stack<bool>();
            foreach (Node node in Children.ToList())
            {
                if (node is FieldStart) inCode.Push(true);
                else if (node is FieldSeparator && inCode.Count > 0) { inCode.Pop(); inCode.Push(false); }
                else if (node is FieldEnd && inCode.Count > 0) inCode.Pop();
                else if (!inCode.Contains(true) && !(node is FieldChar)) yield return node;
            }
        }

        internal override void CopyOwnState(Document owner, bool deep)
        {
            ParagraphFormat = ParagraphFormat.Clone();
            base.CopyOwnState(owner, deep);
        }
    }

    public class ParagraphFormat
    {
        public ParagraphAlignment Alignment { get; set; }

        public Style Style { get; set; }

        internal ParagraphFormat Clone()
        {
            return (ParagraphFormat)MemberwiseClone();
        }
    }

    public class Style
    {
        public string Name { get; set; }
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

        public bool Italic { get; set; }

        public string Name { get; set; }

        public double Size { get; set; }

        internal Font Clone()
        {
            return (Font)MemberwiseClone();
        }
    }

    /// <summary>
    /// A piece of text with one formatting.
    /// </summary>
    public class Run : Node
    {
        public Run(Document document) : this(document, string.Empty)
        {
        }

        public Run(Document document, string text) : base(document)
        {
            Text = text;
            Font = new Font();
        }

        public Font Font { get; private set; }

        public override NodeType NodeType
        {
            get { return NodeType.Run; }
        }

        public string Text { get; set; }

        public override string GetText()
        {
            return Text;
        }

        internal override void CopyOwnState(Document owner, bool deep)
        {
            Font = Font.Clone();
        }
    }

    public static class ControlChar
    {
        public const string LineBreak = "\v";
        public const string PageBreak = "\f";
        public const string Tab = "\t";
    }

    public enum ImportFormatMode
    {
        UseDestinationStyles,
        KeepSourceFormatting
    }

    public enum SaveFormat
    {
        Docx,
        Html,
        Pdf,
        Rtf,
        Text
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

        internal BuiltInDocumentProperties Clone()
        {
            return (BuiltInDocumentProperties)MemberwiseClone();
        }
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
