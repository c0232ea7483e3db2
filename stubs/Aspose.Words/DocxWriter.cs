// Stand-in for Aspose.Words (a commercial library, not served), written from the calls of
// Valrozo.ecDeclare.Reporting: writes a document as .docx through DocumentFormat.OpenXml.
using System.Collections.Generic;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using Aspose.Words.Drawing;
using Aspose.Words.Tables;
using A = DocumentFormat.OpenXml.Drawing;
using DW = DocumentFormat.OpenXml.Drawing.Wordprocessing;
using PIC = DocumentFormat.OpenXml.Drawing.Pictures;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Aspose.Words
{
    /// <summary>
    /// Each section becomes a Word section (A4) with its headers and footers; paragraphs, runs,
    /// tables and inline pictures are written, fields as their shown text, and a watermark as
    /// its text in the watermark colour.
    /// </summary>
    internal class DocxWriter
    {
        private int pictureCount;

        public static void Write(Document document, string fileName)
        {
            var writer = new DocxWriter();
            using (WordprocessingDocument package = WordprocessingDocument.Create(fileName, WordprocessingDocumentType.Document))
            {
                BuiltInDocumentProperties properties = document.BuiltInDocumentProperties;
                package.PackageProperties.Title = properties.Title;
                package.PackageProperties.Creator = properties.Author;
                package.PackageProperties.Keywords = properties.Keywords;
                ExtendedFilePropertiesPart extended = package.AddExtendedFilePropertiesPart();
                extended.Properties = new DocumentFormat.OpenXml.ExtendedProperties.Properties(
                    new DocumentFormat.OpenXml.ExtendedProperties.Company(properties.Company ?? string.Empty),
                    new DocumentFormat.OpenXml.ExtendedProperties.Application(properties.NameOfApplication ?? string.Empty));

                MainDocumentPart main = package.AddMainDocumentPart();
                var body = new W.Body();
                main.Document = new W.Document(body);

                List<Section> sections = document.Sections.Cast<Section>().ToList();
                for (int i = 0; i < sections.Count; i++)
                {
                    var sectionProperties = new W.SectionProperties();
                    foreach (HeaderFooter headerFooter in sections[i].OfType<HeaderFooter>())
                        sectionProperties.Append(writer.HeaderFooterReference(main, headerFooter));
                    sectionProperties.Append(
                        new W.PageSize { Width = 11906U, Height = 16838U },
                        new W.PageMargin { Top = 1134, Bottom = 1134, Left = 1134U, Right = 1134U, Header = 567U, Footer = 567U, Gutter = 0U });
                    if (sections[i].HeadersFooters[HeaderFooterType.HeaderFirst] != null) sectionProperties.Append(new W.TitlePage());

                    body.Append(writer.Elements(main, sections[i].Body));
                    if (i < sections.Count - 1) body.Append(new W.Paragraph(new W.ParagraphProperties(sectionProperties)));
                    else body.Append(sectionProperties);
                }
                main.Document.Save();
            }
        }

        private IEnumerable<OpenXmlElement> Elements(OpenXmlPartContainer part, CompositeNode parent)
        {
            foreach (Node node in parent)
            {
                var paragraph = node as Paragraph;
                if (paragraph != null)
                {
                    yield return Paragraph(part, paragraph);
                    continue;
                }

                var table = node as Table;
                if (table == null) continue;
                var result = new W.Table(new W.TableProperties(new W.TableWidth { Type = W.TableWidthUnitValues.Auto, Width = "0" }));
                foreach (Row row in table.OfType<Row>())
                {
                    var tableRow = new W.TableRow();
                    foreach (Cell cell in row.OfType<Cell>())
                    {
                        var tableCell = new W.TableCell(Elements(part, cell));
                        if (!tableCell.Elements<W.Paragraph>().Any()) tableCell.Append(new W.Paragraph());
                        tableRow.Append(tableCell);
                    }
                    result.Append(tableRow);
                }
                yield return result;
            }
        }

        private OpenXmlElement HeaderFooterReference(MainDocumentPart main, HeaderFooter headerFooter)
        {
            W.HeaderFooterValues type = headerFooter.HeaderFooterType == HeaderFooterType.HeaderFirst || headerFooter.HeaderFooterType == HeaderFooterType.FooterFirst
                ? W.HeaderFooterValues.First
                : headerFooter.HeaderFooterType == HeaderFooterType.HeaderEven || headerFooter.HeaderFooterType == HeaderFooterType.FooterEven
                    ? W.HeaderFooterValues.Even
                    : W.HeaderFooterValues.Default;

            if (headerFooter.IsHeader)
            {
                HeaderPart part = main.AddNewPart<HeaderPart>();
                part.Header = new W.Header(Elements(part, headerFooter).DefaultIfEmpty(new W.Paragraph()));
                return new W.HeaderReference { Type = type, Id = main.GetIdOfPart(part) };
            }

            FooterPart footerPart = main.AddNewPart<FooterPart>();
            footerPart.Footer = new W.Footer(Elements(footerPart, headerFooter).DefaultIfEmpty(new W.Paragraph()));
            return new W.FooterReference { Type = type, Id = main.GetIdOfPart(footerPart) };
        }

        private W.Paragraph Paragraph(OpenXmlPartContainer part, Paragraph paragraph)
        {
            var result = new W.Paragraph();
            switch (paragraph.ParagraphFormat.Alignment)
            {
                case ParagraphAlignment.Center: result.Append(new W.ParagraphProperties(new W.Justification { Val = W.JustificationValues.Center })); break;
                case ParagraphAlignment.Right: result.Append(new W.ParagraphProperties(new W.Justification { Val = W.JustificationValues.Right })); break;
                case ParagraphAlignment.Justify: result.Append(new W.ParagraphProperties(new W.Justification { Val = W.JustificationValues.Both })); break;
            }

            foreach (Node node in paragraph.VisibleChildren())
            {
                var run = node as Run;
                var shape = node as Shape;
                if (run != null) result.Append(Run(run.Text, run.Font, null));
                else if (shape != null && shape.ImageBytes != null) result.Append(new W.Run(Picture(part, shape)));
                else if (shape != null && shape.ShapeType == ShapeType.TextPlainText)
                    result.Append(Run(shape.TextPath.Text, new Font { Name = shape.TextPath.FontFamily ?? "Arial", Size = 36, Bold = true }, string.Format("{0:X6}", shape.Fill.Color.ToArgb() & 0xFFFFFF)));
            }
            return result;
        }

        private W.Drawing Picture(OpenXmlPartContainer part, Shape shape)
        {
            string id = "rIdPicture" + (++pictureCount);
            ImagePart imagePart = part.AddNewPart<ImagePart>("image/png", id);
            using (var stream = new System.IO.MemoryStream(shape.ImageBytes))
                imagePart.FeedData(stream);

            long cx = (long)(shape.Width * 12700), cy = (long)(shape.Height * 12700);
            var picture = new PIC.Picture(
                new PIC.NonVisualPictureProperties(
                    new PIC.NonVisualDrawingProperties { Id = 0U, Name = id + ".png" },
                    new PIC.NonVisualPictureDrawingProperties()),
                new PIC.BlipFill(new A.Blip { Embed = id }, new A.Stretch(new A.FillRectangle())),
                new PIC.ShapeProperties(
                    new A.Transform2D(new A.Offset { X = 0L, Y = 0L }, new A.Extents { Cx = cx, Cy = cy }),
                    new A.PresetGeometry(new A.AdjustValueList()) { Preset = A.ShapeTypeValues.Rectangle }));

            return new W.Drawing(new DW.Inline(
                new DW.Extent { Cx = cx, Cy = cy },
                new DW.DocProperties { Id = (uint)pictureCount, Name = "Picture " + pictureCount },
                new A.Graphic(new A.GraphicData(picture) { Uri = "http://schemas.openxmlformats.org/drawingml/2006/picture" }))
            { DistanceFromTop = 0U, DistanceFromBottom = 0U, DistanceFromLeft = 0U, DistanceFromRight = 0U });
        }

        /// <summary>
        /// A run; tabs, page breaks and line breaks in the text become their Word elements.
        /// </summary>
        private static W.Run Run(string text, Font font, string color)
        {
            var properties = new W.RunProperties(new W.RunFonts { Ascii = font.Name, HighAnsi = font.Name, ComplexScript = font.Name });
            if (font.Bold) properties.Append(new W.Bold());
            if (font.Italic) properties.Append(new W.Italic());
            if (color != null) properties.Append(new W.Color { Val = color });
            properties.Append(new W.FontSize { Val = ((int)(font.Size * 2)).ToString(System.Globalization.CultureInfo.InvariantCulture) });

            var run = new W.Run(properties);
            var segment = new System.Text.StringBuilder();
            foreach (char c in (text ?? string.Empty) + "\0")
            {
                if (c != '\t' && c != '\f' && c != '\v' && c != '\0')
                {
                    segment.Append(c);
                    continue;
                }
                if (segment.Length > 0) run.Append(new W.Text(segment.ToString()) { Space = SpaceProcessingModeValues.Preserve });
                segment.Clear();
                if (c == '\t') run.Append(new W.TabChar());
                else if (c == '\f') run.Append(new W.Break { Type = W.BreakValues.Page });
                else if (c == '\v') run.Append(new W.Break());
            }
            return run;
        }
    }
}
