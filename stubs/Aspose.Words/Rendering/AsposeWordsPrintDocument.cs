// Stand-in for Aspose.Words (a commercial library, not served), written from the calls of
// Valrozo.ecDeclare.Reporting: prints a document through System.Drawing.Printing.
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.IO;
using Aspose.Words.Drawing;

namespace Aspose.Words.Rendering
{
    /// <summary>
    /// A print document whose pages are the document laid out by PageLayout in the margins of
    /// the printer's page; usable for printing and for a print preview.
    /// </summary>
    public class AsposeWordsPrintDocument : PrintDocument
    {
        private readonly Document document;
        private PageLayout layout;
        private int pageIndex;

        public AsposeWordsPrintDocument(Document document)
        {
            this.document = document;
        }

        protected override void OnBeginPrint(PrintEventArgs e)
        {
            base.OnBeginPrint(e);
            layout = null;
            pageIndex = 0;
        }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);
            var canvas = new GraphicsCanvas(e.Graphics);

            // Page and margin bounds come in hundredths of an inch; the layout works in points.
            if (layout == null)
                layout = PageLayout.Build(document, canvas, e.MarginBounds.Width / GraphicsCanvas.Scale, e.MarginBounds.Height / GraphicsCanvas.Scale);

            PageLayout.Draw(canvas, layout.Pages[pageIndex], e.MarginBounds.Left / GraphicsCanvas.Scale, e.MarginBounds.Top / GraphicsCanvas.Scale, e.PageBounds.Width / GraphicsCanvas.Scale, e.PageBounds.Height / GraphicsCanvas.Scale);
            pageIndex++;
            e.HasMorePages = pageIndex < layout.Pages.Count;
        }

        /// <summary>
        /// Draws on a print graphics, whose unit is the hundredth of an inch; takes points.
        /// </summary>
        private class GraphicsCanvas : IPageCanvas
        {
            public const float Scale = 100f / 72f;

            private readonly Graphics graphics;

            public GraphicsCanvas(Graphics graphics)
            {
                this.graphics = graphics;
            }

            public void DrawImage(byte[] png, double x, double y, double width, double height)
            {
                using (var image = Image.FromStream(new MemoryStream(png)))
                    graphics.DrawImage(image, (float)x * Scale, (float)y * Scale, (float)width * Scale, (float)height * Scale);
            }

            public void DrawText(string text, Font font, double x, double y)
            {
                using (var gdiFont = ToFont(font))
                    graphics.DrawString(text, gdiFont, Brushes.Black, (float)x * Scale, (float)y * Scale, StringFormat.GenericTypographic);
            }

            public void DrawWatermark(Shape shape, double pageWidth, double pageHeight)
            {
                Color color = Color.FromArgb((int)(255 * shape.Fill.Opacity), shape.Fill.Color);
                GraphicsState state = graphics.Save();
                graphics.TranslateTransform((float)pageWidth * Scale / 2, (float)pageHeight * Scale / 2);
                graphics.RotateTransform((float)shape.Rotation);
                using (var font = ToFont(new Font { Name = shape.TextPath.FontFamily, Size = 60, Bold = true }))
                using (var brush = new SolidBrush(color))
                using (var format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                    graphics.DrawString(shape.TextPath.Text, font, brush, 0, 0, format);
                graphics.Restore(state);
            }

            public double MeasureWidth(string text, Font font)
            {
                using (var gdiFont = ToFont(font))
                    return graphics.MeasureString(text, gdiFont, PointF.Empty, StringFormat.GenericTypographic).Width / Scale;
            }

            private static System.Drawing.Font ToFont(Font font)
            {
                return new System.Drawing.Font(font.Name, (float)font.Size, font.Bold ? FontStyle.Bold : FontStyle.Regular, GraphicsUnit.Point);
            }
        }
    }
}
