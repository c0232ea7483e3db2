// Stand-in for Aspose.Words (a commercial library, not served), written from the calls of
// Valrozo.ecDeclare.Reporting: writes a document as RTF.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Aspose.Words.Drawing;

namespace Aspose.Words
{
    /// <summary>
    /// Writes sections, headers, paragraphs, runs (fields as their shown text) and pictures.
    /// </summary>
    internal static class RtfWriter
    {
        public static string Write(Document document)
        {
            var fonts = document.Collect(NodeType.Run, true).Cast<Run>().Select(x => x.Font.Name).Distinct().ToList();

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
                foreach (HeaderFooter header in section.OfType<HeaderFooter>())
                {
                    rtf.Append(header.HeaderFooterType == HeaderFooterType.HeaderFirst ? @"{\headerf " : header.HeaderFooterType == HeaderFooterType.HeaderEven ? @"{\headerl " : @"{\header ");
                    WriteParagraphs(rtf, header, fonts);
                    rtf.Append("}\r\n");
                }
                WriteParagraphs(rtf, section.Body, fonts);
            }
            rtf.Append('}');
            return rtf.ToString();
        }

        private static string Escape(string text)
        {
            var result = new StringBuilder();
            foreach (char c in text)
            {
                if (c == '\\' || c == '{' || c == '}') result.Append('\\').Append(c);
                else if (c == '\t') result.Append(@"\tab ");
                else if (c > 127) result.AppendFormat(@"\u{0}?", (short)c);
                else result.Append(c);
            }
            return result.ToString();
        }

        private static void Info(StringBuilder rtf, string word, string value)
        {
            if (!string.IsNullOrEmpty(value)) rtf.AppendFormat(@"{{\{0} {1}}}", word, Escape(value));
        }

        /// <summary>
        /// Only a paragraph's left, centre or right alignment and each run's font name, size and
        /// bold are written, and only paragraphs that are direct children are written, so tables
        /// are left out. Aspose.Words's own RTF export also keeps other formatting, such as italics
        /// and spacing, and writes tables.
        /// </summary>
        private static void WriteParagraphs(StringBuilder rtf, CompositeNode parent, List<string> fonts)
        {
            foreach (Paragraph paragraph in parent.OfType<Paragraph>())
            {
                rtf.Append(paragraph.ParagraphFormat.Alignment == ParagraphAlignment.Center ? @"\pard\qc " : paragraph.ParagraphFormat.Alignment == ParagraphAlignment.Right ? @"\pard\qr " : @"\pard ");
                foreach (Node node in paragraph.VisibleChildren())
                {
                    var run = node as Run;
                    var shape = node as Shape;
                    if (run != null)
                        rtf.AppendFormat(@"{{\f{0}\fs{1}{2} {3}}}", fonts.IndexOf(run.Font.Name), (int)(run.Font.Size * 2), run.Font.Bold ? @"\b" : string.Empty, Escape(run.Text));
                    else if (shape.ImageBytes != null)
                        rtf.AppendFormat(@"{{\pict\pngblip\picwgoal{0}\pichgoal{1} {2}}}", (int)(shape.Width * 20), (int)(shape.Height * 20), string.Concat(shape.ImageBytes.Select(b => b.ToString("x2", CultureInfo.InvariantCulture))));
                    else
                        rtf.Append(Escape(shape.TextPath.Text));
                }
                rtf.Append("\\par\r\n");
            }
        }
    }
}
