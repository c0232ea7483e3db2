// Stand-in for Aspose.Words (a commercial library, not served), written from the calls of
// Valrozo.ecDeclare.Reporting: writes a document as PDF through PDFsharp.
using System.IO;
using Aspose.Words.Drawing;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;
using PdfSharp.WPFonts;

namespace Aspose.Words
{
    /// <summary>
    /// A4 pages laid out by PageLayout. Every font family is drawn with the Segoe WP faces that
    /// ship with PDFsharp, so the output does not depend on the fonts of the machine.
    /// </summary>
    internal class PdfWriter : IPageCanvas
    {
        private XGraphics graphics;

        static PdfWriter()
        {
            if (GlobalFontSettings.FontResolver == null)
                GlobalFontSettings.FontResolver = new ShippedFontResolver();
        }

        public static void Write(Document document, string fileName)
        {
            var writer = new PdfWriter();
            using (var pdf = new PdfDocument())
            {
                pdf.Info.Title = document.BuiltInDocumentProperties.Title ?? string.Empty;
                pdf.Info.Author = document.BuiltInDocumentProperties.Author ?? string.Empty;
                pdf.Info.Keywords = document.BuiltInDocumentProperties.Keywords ?? string.Empty;
                pdf.Info.Creator = document.BuiltInDocumentProperties.NameOfApplication ?? string.Empty;

                PageLayout layout;
                // Every page is A4 with one fixed margin in this stub, whereas Aspose.Words takes
                // page size and margins from each section's page setup.
                using (writer.graphics = XGraphics.CreateMeasureContext(new XSize(PageLayout.PageWidth, PageLayout.PageHeight), XGraphicsUnit.Point, XPageDirection.Downwards))
                    layout = PageLayout.Build(document, writer, PageLayout.PageWidth - 2 * PageLayout.Margin, PageLayout.PageHeight - 2 * PageLayout.Margin);

                foreach (PageLayout.Page page in layout.Pages)
                {
                    PdfPage pdfPage = pdf.AddPage();
                    pdfPage.Width = XUnit.FromPoint(PageLayout.PageWidth);
                    pdfPage.Height = XUnit.FromPoint(PageLayout.PageHeight);
                    using (writer.graphics = XGraphics.FromPdfPage(pdfPage))
                        PageLayout.Draw(writer, page, PageLayout.Margin, PageLayout.Margin, PageLayout.PageWidth, PageLayout.PageHeight);
                }
                pdf.Save(fileName);
            }
        }

        public void DrawImage(byte[] png, double x, double y, double width, double height)
        {
            using (XImage image = XImage.FromStream(new MemoryStream(png)))
                graphics.DrawImage(image, x, y, width, height);
        }

        public void DrawText(string text, Font font, double x, double y)
        {
            // Text is always black here; Aspose.Words draws each run in its font colour.
            graphics.DrawString(text, ToXFont(font), XBrushes.Black, x, y, XStringFormats.TopLeft);
        }

        public void DrawWatermark(Shape shape, double pageWidth, double pageHeight)
        {
            // The watermark text is fixed at 60 points bold, whatever the shape's width and
            // height, while Aspose.Words fits text art to the shape's size.
            var font = ToXFont(new Font { Name = shape.TextPath.FontFamily, Size = 60, Bold = true });
            System.Drawing.Color color = shape.Fill.Color;
            var brush = new XSolidBrush(XColor.FromArgb((int)(255 * shape.Fill.Opacity), color.R, color.G, color.B));
            XGraphicsState state = graphics.Save();
            graphics.RotateAtTransform(shape.Rotation, new XPoint(pageWidth / 2, pageHeight / 2));
            graphics.DrawString(shape.TextPath.Text, font, brush, new XRect(0, 0, pageWidth, pageHeight), XStringFormats.Center);
            graphics.Restore(state);
        }

        public double MeasureWidth(string text, Font font)
        {
            return graphics.MeasureString(text, ToXFont(font)).Width;
        }

        private static XFont ToXFont(Font font)
        {
            return new XFont(font.Name, font.Size, font.Bold ? XFontStyleEx.Bold : XFontStyleEx.Regular, new XPdfFontOptions(PdfFontEncoding.Unicode));
        }

        /// <summary>
        /// Resolves every family to Segoe WP (regular or bold).
        /// </summary>
        private class ShippedFontResolver : IFontResolver
        {
            public byte[] GetFont(string faceName)
            {
                return faceName == "SegoeWP-Bold" ? FontDataHelper.SegoeWPBold : FontDataHelper.SegoeWP;
            }

            public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic)
            {
                return new FontResolverInfo(isBold ? "SegoeWP-Bold" : "SegoeWP");
            }
        }
    }
}
