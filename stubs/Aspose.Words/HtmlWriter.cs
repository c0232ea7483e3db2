// Stand-in for Aspose.Words (a commercial library, not served), written from the calls of
// Valrozo.ecDeclare.Reporting: writes a document as one HTML page.
using System;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text;
using Aspose.Words.Drawing;
using Aspose.Words.Saving;

namespace Aspose.Words
{
    /// <summary>
    /// Paragraphs become p elements, runs spans, pictures inline data images and sections start
    /// new pages; headers only when the options ask for them.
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
                    foreach (HeaderFooter header in section.OfType<HeaderFooter>())
                        WriteParagraphs(html, header);
                WriteParagraphs(html, section.Body);
                html.AppendLine("</div>");
            }

            html.AppendLine("</body></html>");
            return html.ToString();
        }

        private static string Encode(string text)
        {
            return WebUtility.HtmlEncode(text);
        }

        private static void Meta(StringBuilder html, string name, string content)
        {
            if (!string.IsNullOrEmpty(content))
                html.AppendFormat("<meta name=\"{0}\" content=\"{1}\" />", name, Encode(content)).AppendLine();
        }

        private static void WriteParagraphs(StringBuilder html, CompositeNode parent)
        {
            // Only direct child paragraphs are written, so tables are dropped here, while
            // Aspose.Words exports them as HTML tables.
            foreach (Paragraph paragraph in parent.OfType<Paragraph>())
            {
                ParagraphAlignment alignment = paragraph.ParagraphFormat.Alignment;
                html.Append(alignment == ParagraphAlignment.Left ? "<p>" : string.Format("<p style=\"text-align:{0}\">", alignment.ToString().ToLowerInvariant()));

                // Pictures always become base64 data images here; Aspose.Words by default saves
                // them as separate files unless ExportImagesAsBase64 is set.
                foreach (Node node in paragraph.VisibleChildren())
                {
                    var run = node as Run;
                    var shape = node as Shape;
                    // A run keeps only font name, size and bold here, where Aspose.Words also
                    // exports italics, colour and other formatting.
                    if (run != null)
                        html.AppendFormat(
                            "<span style=\"font-family:'{0}';font-size:{1}pt{2}\">{3}</span>",
                            run.Font.Name,
                            run.Font.Size.ToString(CultureInfo.InvariantCulture),
                            run.Font.Bold ? ";font-weight:bold" : string.Empty,
                            Encode(run.Text));
                    else if (shape.ImageBytes != null)
                        html.AppendFormat("<img src=\"data:image/png;base64,{0}\" width=\"{1}\" height=\"{2}\" alt=\"\" />", Convert.ToBase64String(shape.ImageBytes), (int)shape.Width, (int)shape.Height);
                    else
                        html.AppendFormat("<span style=\"color:#{0:X6};opacity:{1}\">{2}</span>", shape.Fill.Color.ToArgb() & 0xFFFFFF, shape.Fill.Opacity.ToString(CultureInfo.InvariantCulture), Encode(shape.TextPath.Text));
                }

                if (!paragraph.HasChildNodes) html.Append("&nbsp;");
                html.AppendLine("</p>");
            }
        }
    }
}
