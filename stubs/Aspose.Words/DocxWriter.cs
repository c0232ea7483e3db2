// Stand-in for Aspose.Words (a commercial library, not served), written from the calls of
// Valrozo.ecDeclare.Reporting: writes a document as .docx through DocumentFormat.OpenXml.
using System.Collections.Generic;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using Aspose.Words.Drawing;
using A = DocumentFormat.OpenXml.Drawing;
using DW = DocumentFormat.OpenXml.Drawing.Wordprocessing;
using PIC = DocumentFormat.OpenXml.Drawing.Pictures;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Aspose.Words
{
    /// <summary>
    /// Each section becomes a Word section (A4) with its headers; paragraphs, runs and inline
    /// pictures are written, fields as their shown text, and a watermark as its text in the
    /// watermark colour.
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
                    foreach (HeaderFooter header in sections[i].OfType<HeaderFooter>())
                        sectionProperties.Append(writer.HeaderReference(main, header));
                    // Every section gets the same A4 page in twips, with margins of 1134 twips and
                    // header and footer distances of 567 twips. This differs from Aspose.Words,
                    // which writes each section's own page setup.
                    sectionProperties.Append(
                        new W.PageSize { Width = 11906U, Height = 16838U },
                        new W.PageMargin { Top = 1134, Bottom = 1134, Left = 1134U, Right = 1134U, Header = 567U, Footer = 567U, Gutter = 0U });
                    if (sections[i].HeadersFooters[HeaderFooterType.HeaderFirst] != null) sectionProperties.Append(new W.TitlePage());

                    body.Append(writer.Paragraphs(main, sections[i].Body));
                    if (i < sections.Count - 1) body.Append(new W.Paragraph(new W.ParagraphProperties(sectionProperties)));
                    else body.Append(sectionProperties);
                }
                main.Document.Save();
            }
        }

        private List<W.Paragraph> Paragraphs(OpenXmlPartContainer part, CompositeNode parent)
        {
            return parent.OfType<Paragraph>().Select(x => Paragraph(part, x)).ToList();
        }

        private OpenXmlElement HeaderReference(MainDocumentPart main, HeaderFooter header)
        {
            HeaderPart part = main.AddNewPart<HeaderPart>();
            part.Header = new W.Header(Paragraphs(part, header));
            W.HeaderFooterValues type = header.HeaderFooterType == HeaderFooterType.HeaderFirst ? W.HeaderFooterValues.First
                : header.HeaderFooterType == HeaderFooterType.HeaderEven ? W.HeaderFooterValues.Even : W.HeaderFooterValues.Default;
            return new W.HeaderReference { Type = type, Id = main.GetIdOfPart(part) };
        }

        private W.Paragraph Paragraph(OpenXmlPartContainer part, Paragraph paragraph)
        {
            var result = new W.Paragraph();
            if (paragraph.ParagraphFormat.Alignment != ParagraphAlignment.Left)
                result.Append(new W.ParagraphProperties(new W.Justification { Val = paragraph.ParagraphFormat.Alignment == ParagraphAlignment.Center ? W.JustificationValues.Center : W.JustificationValues.Right }));

            foreach (Node node in paragraph.VisibleChildren())
            {
                var run = node as Run;
                var shape = node as Shape;
                if (run != null) result.Append(Run(run.Text, run.Font, null));
                else if (shape.ImageBytes != null) result.Append(new W.Run(Picture(part, shape)));
                else result.Append(Run(shape.TextPath.Text, new Font { Name = shape.TextPath.FontFamily, Size = 36, Bold = true }, string.Format("{0:X6}", shape.Fill.Color.ToArgb() & 0xFFFFFF)));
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
        /// A run; tabs in the text become tab characters.
        /// </summary>
        private static W.Run Run(string text, Font font, string color)
        {
            var properties = new W.RunProperties(new W.RunFonts { Ascii = font.Name, HighAnsi = font.Name, ComplexScript = font.Name });
            if (font.Bold) properties.Append(new W.Bold());
            if (color != null) properties.Append(new W.Color { Val = color });
            properties.Append(new W.FontSize { Val = ((int)(font.Size * 2)).ToString(System.Globalization.CultureInfo.InvariantCulture) });

            var run = new W.Run(properties);
            string[] parts = text.Split('\t');
            for (int i = 0; i < parts.Length; i++)
            {
                if (i > 0) run.Append(new W.TabChar());
                if (parts[i].Length > 0) run.Append(new W.Text(parts[i]) { Space = SpaceProcessingModeValues.Preserve });
            }
            return run;
        }
    }
}
