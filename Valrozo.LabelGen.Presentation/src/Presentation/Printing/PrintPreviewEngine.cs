/*
 * Draws the print preview of one page layout: a page-sized canvas, a styled background, then an
 * outer and sometimes an inner rectangle for each label area. Each rectangle is styled by its
 * area's type. Style keys join a type prefix to the base class's position postfix; for example,
 * Skip with Inner gives "PrintPreviewSkipLabelInnerShape".
 */
using System;
using System.Diagnostics.Contracts;
using System.Windows;
using System.Windows.Controls;

namespace Valrozo.LabelGen.Presentation.Printing
{
	public class PrintPreviewEngine : PrintPreviewEngineBase
	{
		public static Canvas CreatePrintPreview(PageLayout pageLayout)
		{
			Contract.Requires(pageLayout != null, "pageLayout is null.");

			Canvas previewCanvas = CreatePreviewCanvas(pageLayout);
			CreatePreviewBackGround(previewCanvas);
			CreateLabelShapes(previewCanvas, pageLayout.LabelRects, GetLabelStyle);

			return previewCanvas;
		}

		private static Style GetLabelStyle(FrameworkElement context, LabelAreaType labelAreaType, RectPosition position)
		{
			String key = String.Format("{0}{1}", GetStyleName(labelAreaType), GetStyleNamePostfix(position));

			// A missing key already throws inside FindResource, so this null check only catches a
			// resource under this key that is not a Style.
			Style style = context.FindResource(key) as Style;
			if (style == null)
				throw new InvalidOperationException(String.Format("Cannot find style with key '{0}'", key));

			return style;
		}

		private static String GetStyleName(LabelAreaType labelAreaType)
		{
			switch (labelAreaType)
			{
				case LabelAreaType.Skip:
					return "PrintPreviewSkipLabel";
				case LabelAreaType.Print:
					return "PrintPreviewPrintLabel";
				case LabelAreaType.Empty:
					return "PrintPreviewEmptyLabel";
				default:
					// Any other enum value throws, and that exception aborts the whole preview.
					throw new NotSupportedException("Unsupported value for enum LabelAreaType");
			}
		}
	}
}
