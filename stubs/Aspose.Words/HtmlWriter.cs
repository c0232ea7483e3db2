// Stand-in for Aspose.Words (a commercial library, not served), written from the calls of
// Valrozo.ecDeclare.Reporting: writes a document as one HTML page.
using System;
using System.Linq;
using System.Net;
using System.Text;
using Aspose.Words.Drawing;
using Aspose.Words.Saving;
using Aspose.Words.Tables;

namespace Aspose.Words
{
    /// <summary>
    /// Paragraphs become p elements, runs spans, tables tables, pictures inline data images and
    /// page breaks CSS page breaks; headers and footers only when the options ask for them.
    /// </summary>
    internal static class HtmlWriter
    {
        public static string Write(Document document, HtmlSaveOptions options)
        {
            var html = new StringBuilder();
            html.AppendLine("<!DOCTYPE html>");
            html.AppendLine("<html><head>");
            html.AppendFormat("<meta charset=\"{0}\" />", options.Encoding.WebName).AppendLine();
            html.AppendFormat("<title>{0}</title>", Encode(document.BuiltInDocumentProperties.Title)).AppendLine();
            Meta(html, "author", document.BuiltInDocumentProperties.Author);
            Meta(html, "keywords", document.BuiltInDocumentProperties.Keywords);
            Meta(html, "generator", document.BuiltInDocumentProperties.NameOfApplication);
            html.AppendLine("</head><body>");

            bool firstSection = true;
            foreach (Section section in document.Sections)
            {
                html.AppendLine(firstSection ? "<div>" : "<div style=\"page-break-before:always\">");
                firstSection = false;
                if (options.ExportHeadersFooters)
                    foreach (HeaderFooter header in section.OfType<HeaderFooter>().Where(x => x.IsHeader))
                        WriteChildren(html, header);
                WriteChildren(html, section.Body);
                if (options.ExportHeadersFooters)
                    foreach (HeaderFooter footer in section.OfType<HeaderFooter>().Where(x => !x.IsHeader))
                        WriteChildren(html, footer);
                html.AppendLine("</div>");
            }

            html.AppendLine("</body></html>");
            return html.ToString();
        }

        private static string Encode(string text)
        {
            return WebUtility.HtmlEncode(text ?? string.Empty);
        }

        private static void Meta(StringBuilder html, string name, string content)
        {
            if (!string.IsNullOrEmpty(content))
                html.AppendFormat("<meta name=\"{0}\" content=\"{1}\" />", name, Encode(content)).AppendLine();
        }

        private static void WriteChildren(StringBuilder html, CompositeNode parent)
        {
            foreach (Node node in parent)
            {
                var paragraph = node as Paragraph;
                if (paragraph != null)
                {
                    WriteParagraph(html, paragraph);
                    continue;
                }

                var table = node as Table;
                if (table == null) continue;
                html.AppendLine("<table>");
                foreach (Row row in table.OfType<Row>())
                {
                    html.Append("<tr>");
                    foreach (Cell cell in row.OfType<Cell>())
                    {
                        html.Append("<td>");
                        WriteChildren(html, cell);
                        html.Append("</td>");
                    }
                    html.AppendLine("</tr>");
                }
                html.AppendLine("</table>");
            }
        }

        private static void WriteParagraph(StringBuilder html, Paragraph paragraph)
        {
            ParagraphAlignment alignment = paragraph.ParagraphFormat.Alignment;
            html.Append(alignment == ParagraphAlignment.Left ? "<p>" : string.Format("<p style=\"text-align:{0}\">", alignment.ToString().ToLowerInvariant()));

            foreach (Node node in paragraph.VisibleChildren())
            {
                var run = node as Run;
                if (run != null)
                {
                    if (run.Text == ControlChar.PageBreak)
                    {
                        html.Append("<br style=\"page-break-before:always\" />");
                        continue;
                    }
                    html.AppendFormat(
                        "<span style=\"font-family:'{0}';font-size:{1}pt{2}{3}\">{4}</span>",
                        run.Font.Name,
                        run.Font.Size.ToString(System.Globalization.CultureInfo.InvariantCulture),
                        run.Font.Bold ? ";font-weight:bold" : string.Empty,
                        run.Font.Italic ? ";font-style:italic" : string.Empty,
                        Encode(run.Text.Replace(ControlChar.PageBreak, string.Empty)).Replace(ControlChar.LineBreak, "<br />"));
                    continue;
                }

                var shape = node as Shape;
                if (shape == null) continue;
                if (shape.ImageBytes != null)
                    html.AppendFormat("<img src=\"data:image/png;base64,{0}\" width=\"{1}\" height=\"{2}\" alt=\"\" />", Convert.ToBase64String(shape.ImageBytes), (int)shape.Width, (int)shape.Height);
                else if (shape.ShapeType == ShapeType.TextPlainText)
                    html.AppendFormat("<span style=\"color:#{0:X6};opacity:{1}\">{2}</span>", shape.Fill.Color.ToArgb() & 0xFFFFFF, shape.Fill.Opacity.ToString(System.Globalization.CultureInfo.InvariantCulture), Encode(shape.TextPath.Text));
                else
                    WriteChildren(html, shape);
            }

            if (!paragraph.HasChildNodes) html.Append("&nbsp;");
            html.AppendLine("</p>");
        }
    }
}
