// Stand-in for Aspose.Words (a commercial library, not served), written from the calls of
// Valrozo.ecDeclare.Reporting: writes a document as RTF.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Aspose.Words.Drawing;
using Aspose.Words.Fields;

namespace Aspose.Words
{
    /// <summary>
    /// Writes what RtfReader reads: sections, headers and footers, paragraphs, runs, fields
    /// (kept as fields) and pictures; table cells are written as paragraphs.
    /// </summary>
    internal static class RtfWriter
    {
        public static string Write(Document document)
        {
            var fonts = document.Collect(NodeType.Run, true).Cast<Run>().Select(x => x.Font.Name).Distinct().ToList();
            if (fonts.Count == 0) fonts.Add(new Font().Name);

            var rtf = new StringBuilder(@"{\rtf1\ansi\ansicpg1252\deff0{\fonttbl");
            for (int i = 0; i < fonts.Count; i++)
                rtf.AppendFormat(@"{{\f{0} {1};}}", i, fonts[i]);
            rtf.Append("}\r\n{\\info");
            Info(rtf, "title", document.BuiltInDocumentProperties.Title);
            Info(rtf, "author", document.BuiltInDocumentProperties.Author);
            Info(rtf, "company", document.BuiltInDocumentProperties.Company);
            Info(rtf, "keywords", document.BuiltInDocumentProperties.Keywords);
            rtf.Append("}\r\n");

            bool first = true;
            foreach (Section section in document.Sections)
            {
                if (!first) rtf.Append("\\sect\r\n");
                first = false;
                rtf.Append("\\sectd\r\n");
                foreach (HeaderFooter headerFooter in section.OfType<HeaderFooter>())
                {
                    rtf.Append('{').Append(HeaderWord(headerFooter.HeaderFooterType)).Append(' ');
                    WriteChildren(rtf, headerFooter, fonts);
                    rtf.Append("}\r\n");
                }
                WriteChildren(rtf, section.Body, fonts);
            }
            rtf.Append('}');
            return rtf.ToString();
        }

        private static string Escape(string text)
        {
            var result = new StringBuilder();
            foreach (char c in text ?? string.Empty)
            {
                if (c == '\\' || c == '{' || c == '}') result.Append('\\').Append(c);
                else if (c == '\t') result.Append(@"\tab ");
                else if (c == '\f') result.Append(@"\page ");
                else if (c == '\v') result.Append(@"\line ");
                else if (c > 127) result.AppendFormat(@"\u{0}?", (short)c);
                else result.Append(c);
            }
            return result.ToString();
        }

        private static string HeaderWord(HeaderFooterType type)
        {
            switch (type)
            {
                case HeaderFooterType.HeaderFirst: return @"\headerf";
                case HeaderFooterType.HeaderEven: return @"\headerl";
                case HeaderFooterType.FooterPrimary: return @"\footer";
                case HeaderFooterType.FooterFirst: return @"\footerf";
                case HeaderFooterType.FooterEven: return @"\footerl";
                default: return @"\header";
            }
        }

        private static void Info(StringBuilder rtf, string word, string value)
        {
            if (!string.IsNullOrEmpty(value)) rtf.AppendFormat(@"{{\{0} {1}}}", word, Escape(value));
        }

        private static void WriteChildren(StringBuilder rtf, CompositeNode parent, List<string> fonts)
        {
            foreach (Node node in parent)
            {
                var paragraph = node as Paragraph;
                if (paragraph != null) WriteParagraph(rtf, paragraph, fonts);
                else if (node is CompositeNode && !(node is Shape)) WriteChildren(rtf, (CompositeNode)node, fonts);
            }
        }

        private static void WriteParagraph(StringBuilder rtf, Paragraph paragraph, List<string> fonts)
        {
            rtf.Append(@"\pard");
            switch (paragraph.ParagraphFormat.Alignment)
            {
                case ParagraphAlignment.Center: rtf.Append(@"\qc"); break;
                case ParagraphAlignment.Right: rtf.Append(@"\qr"); break;
                case ParagraphAlignment.Justify: rtf.Append(@"\qj"); break;
            }
            rtf.Append(' ');

            foreach (Node node in paragraph)
            {
                var run = node as Run;
                if (run != null)
                {
                    rtf.AppendFormat(@"{{\f{0}\fs{1}{2}{3} {4}}}", fonts.IndexOf(run.Font.Name), (int)(run.Font.Size * 2), run.Font.Bold ? @"\b" : string.Empty, run.Font.Italic ? @"\i" : string.Empty, Escape(run.Text));
                }
                else if (node is FieldStart) rtf.Append(@"{\field{\*\fldinst ");
                else if (node is FieldSeparator) rtf.Append(@"}{\fldrslt ");
                else if (node is FieldEnd) rtf.Append(node.PreviousSibling is FieldSeparator || HasSeparator((FieldEnd)node) ? "}}" : "}{\\fldrslt }}");
                else
                {
                    var shape = node as Shape;
                    if (shape != null && shape.ImageBytes != null)
                        rtf.AppendFormat(@"{{\pict\pngblip\picwgoal{0}\pichgoal{1} {2}}}", (int)(shape.Width * 20), (int)(shape.Height * 20), string.Concat(shape.ImageBytes.Select(b => b.ToString("x2", CultureInfo.InvariantCulture))));
                    else if (shape != null)
                        rtf.Append(Escape(shape.GetText()));
                }
            }
            rtf.Append("\\par\r\n");
        }

        /// <summary>
        /// Whether the field ended by this node has a separator.
        /// </summary>
        private static bool HasSeparator(FieldEnd end)
        {
            int depth = 0;
            for (Node node = end.PreviousSibling; node != null; node = node.PreviousSibling)
            {
                if (node is FieldEnd) depth++;
                else if (node is FieldStart && depth-- == 0) return false;
                else if (node is FieldSeparator && depth == 0) return true;
            }
            return false;
        }
    }
}
