// Stand-in for Aspose.Words (a commercial library, not served), written from the calls of
// Valrozo.ecDeclare.Reporting: lays a document out on pages for PDF and printing.
using System;
using System.Collections.Generic;
using System.Linq;
using Aspose.Words.Drawing;

namespace Aspose.Words
{
    /// <summary>
    /// Where a layout draws: text measuring and drawing in points from the top left of the page.
    /// </summary>
    internal interface IPageCanvas
    {
        void DrawImage(byte[] png, double x, double y, double width, double height);

        void DrawText(string text, Font font, double x, double y);

        /// <summary>
        /// Draws the text of a text-art shape across the middle of the page.
        /// </summary>
        void DrawWatermark(Shape shape, double pageWidth, double pageHeight);

        double MeasureWidth(string text, Font font);
    }

    /// <summary>
    /// Body text flowed into lines and pages: words wrap at the text width, each section starts
    /// a page. The watermark of the section's headers is drawn on each page.
    /// </summary>
    internal class PageLayout
    {
        public const double PageHeight = 842;
        public const double PageWidth = 595;
        public const double Margin = 56;
        private const double ParagraphSpacing = 4;

        private readonly IPageCanvas canvas;
        private readonly double textHeight;
        private readonly double textWidth;
        private Line line;
        private Page page;

        private PageLayout(IPageCanvas canvas, double textWidth, double textHeight)
        {
            this.canvas = canvas;
            this.textWidth = textWidth;
            this.textHeight = textHeight;
            Pages = new List<Page>();
        }

        public List<Page> Pages { get; private set; }

        public static PageLayout Build(Document document, IPageCanvas canvas, double textWidth, double textHeight)
        {
            var layout = new PageLayout(canvas, textWidth, textHeight);
            foreach (Section section in document.Sections)
            {
                // Each section starts a fresh page whatever its section start setting, unlike
                // Aspose.Words, where a section after a continuous section break goes on with the
                // page before it.
                layout.NewPage(section);
                foreach (Paragraph paragraph in section.Body.OfType<Paragraph>())
                    layout.FlowParagraph(paragraph);
            }
            return layout;
        }

        /// <summary>
        /// Draws one page with its text area at the given offset.
        /// </summary>
        public static void Draw(IPageCanvas canvas, Page target, double left, double top, double pageWidth, double pageHeight)
        {
            HeaderFooter header = target.Section.OfType<HeaderFooter>().FirstOrDefault();
            if (header != null) canvas.DrawWatermark((Shape)header.GetChild(NodeType.Shape, 0, true), pageWidth, pageHeight);

            foreach (Line item in target.Lines)
                foreach (Piece piece in item.Pieces)
                {
                    double y = top + item.Top + item.Height - piece.Height;
                    if (piece.Image != null) canvas.DrawImage(piece.Image, left + item.Offset + piece.X, y, piece.Width, piece.Height);
                    else canvas.DrawText(piece.Text, piece.Font, left + item.Offset + piece.X, y);
                }
        }

        private void Add(Piece piece)
        {
            if (line.Width + piece.Width > textWidth && line.Pieces.Count > 0)
                EndLine();
            if (line.Pieces.Count == 0 && string.IsNullOrWhiteSpace(piece.Text) && piece.Image == null)
                return;
            piece.X = line.Width;
            line.Pieces.Add(piece);
            line.Width += piece.Width;
            line.Height = Math.Max(line.Height, piece.Height);
        }

        private void EndLine()
        {
            if (page.Lines.Count > 0 && line.Top + line.Height > textHeight)
            {
                NewPage(page.Section);
                line.Top = 0;
            }
            if (line.Alignment == ParagraphAlignment.Center) line.Offset = (textWidth - line.Width) / 2;
            else if (line.Alignment == ParagraphAlignment.Right) line.Offset = textWidth - line.Width;
            page.Lines.Add(line);
            line = new Line { Alignment = line.Alignment, Top = line.Top + line.Height, Height = 0 };
        }

        private void FlowParagraph(Paragraph paragraph)
        {
            double top = page.Lines.Count > 0 ? page.Lines.Last().Top + page.Lines.Last().Height + ParagraphSpacing : 0;
            line = new Line { Alignment = paragraph.ParagraphFormat.Alignment, Top = top };
            double emptyHeight = new Font().Size * 1.2;

            foreach (Node node in paragraph.VisibleChildren())
            {
                var shape = node as Shape;
                if (shape != null)
                {
                    double scale = Math.Min(1, textWidth / Math.Max(1, shape.Width));
                    Add(new Piece { Image = shape.ImageBytes, Width = shape.Width * scale, Height = shape.Height * scale });
                    continue;
                }

                var run = (Run)node;
                emptyHeight = run.Font.Size * 1.2;
                foreach (string token in Tokens(run.Text))
                {
                    string text = token == "\t" ? "    " : token;
                    Add(new Piece { Text = text, Font = run.Font, Width = canvas.MeasureWidth(text, run.Font), Height = run.Font.Size * 1.2 });
                }
            }

            if (line.Height == 0) line.Height = emptyHeight;
            EndLine();
        }

        private void NewPage(Section section)
        {
            page = new Page { Section = section, Lines = new List<Line>() };
            Pages.Add(page);
        }

        /// <summary>
        /// Words, single spaces and tabs, in order.
        /// </summary>
        private static IEnumerable<string> Tokens(string text)
        {
            int start = 0;
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (c == ' ' || c == '\t')
                {
                    if (i > start) yield return text.Substring(start, i - start);
                    yield return c.ToString();
                    start = i + 1;
                }
            }
            if (start < text.Length) yield return text.Substring(start);
        }

        public class Line
        {
            public ParagraphAlignment Alignment;
            public double Height;
            public double Offset;
            public List<Piece> Pieces = new List<Piece>();
            public double Top;
            public double Width;
        }

        public class Page
        {
            public List<Line> Lines;
            public Section Section;
        }

        public class Piece
        {
            public Font Font;
            public double Height;
            public byte[] Image;
            public string Text;
            public double Width;
            public double X;
        }
    }
}
