/*
 * Turns a page layout and one rendered safety label into a printable DocumentPage. The label
 * canvas becomes a single VisualBrush that fills one rectangle per Print-type label area. When its
 * long side runs the other way from the first area's inner bounds, the brush is turned 90 degrees
 * first. Rectangles are placed in layout units, and the whole page canvas is then scaled to the
 * printer's page size, measured and arranged before it is wrapped.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Valrozo.LabelGen.Presentation.Printing
{
	public static class PrintPageEngine
	{
		public static DocumentPage CreatePage(PageLayout pageLayout, Size printPageSize, Canvas safetyLabel, Boolean centerLabelInLabelArea)
		{
			Contract.Requires(pageLayout != null, "pageLayout is null.");
			Contract.Requires(printPageSize.WidthAndHeightAreGreaterThanZero());
			Contract.Requires(safetyLabel != null, "label is null.");

			Canvas printCanvas = CreatePageCanvas(printPageSize);
			// Both the brush and the aligned size come from the first label area's orientation, so
			// that one area decides the rotation for every area on the page.
			CreateLabels(printCanvas, pageLayout.LabelRects, CreateSafetyLabelBrush(safetyLabel, pageLayout), GetAlignedSizeOfSafetyLabel(safetyLabel, pageLayout), centerLabelInLabelArea);

			// Width and height are scaled separately. For example, a layout width of 200 and a
			// print width of 800 give an x factor of 4, whatever the y factor is.
			printCanvas.LayoutTransform = new ScaleTransform(printPageSize.Width / pageLayout.PageWidth, printPageSize.Height / pageLayout.PageHeight);

			// The canvas sits in no window, so this explicit layout pass is what gives it a
			// rendered size before it becomes a DocumentPage.
			printCanvas.Measure(printPageSize);
			printCanvas.Arrange(new Rect(printPageSize));

			DocumentPage page = new DocumentPage(printCanvas);

			return page;
		}

		private static void CreateLabels(Canvas printCanvas, IEnumerable<LabelArea> labelAreas, VisualBrush labelBrush, Size safetyLabelSize, Boolean centerLabelInLabelArea)
		{
			Contract.ForAll(labelAreas, area => area != null);

			Int32 index = 0;
			foreach (LabelArea labelArea in labelAreas)
			{
				index++;
				CreateLabelShape(printCanvas, labelArea, index, labelBrush, safetyLabelSize, centerLabelInLabelArea);
			}
		}

		private static void CreateLabelShape(Canvas printCanvas, LabelArea labelArea, Int32 index, VisualBrush labelBrush, Size safetyLabelSize, Boolean centerLabelInLabelArea)
		{
			// Skip and Empty areas get no shape, so those positions stay white on the sheet.
			if (labelArea.Type != LabelAreaType.Print)
				return;

			Size sizeFitLabelArea = safetyLabelSize.FitTo(labelArea.InnerBounds.Size);

			Rectangle shape = new Rectangle
			{
				Width = sizeFitLabelArea.Width,
				Height = sizeFitLabelArea.Height,
				Fill = labelBrush
			};

			// For example, an inner width of 100 with a fitted width of 80 gives an offset of 10
			// when centering. Without centering, the label sits in the area's top-left corner.
			Double horizontalOffset = centerLabelInLabelArea ? (labelArea.InnerBounds.Width - sizeFitLabelArea.Width) / 2 : 0;
			Double verticalOffset = centerLabelInLabelArea ? (labelArea.InnerBounds.Height - sizeFitLabelArea.Height) / 2 : 0;

			shape.SetValue(Canvas.LeftProperty, labelArea.InnerBounds.Left + horizontalOffset);
			shape.SetValue(Canvas.TopProperty, labelArea.InnerBounds.Top + verticalOffset);
			printCanvas.Children.Add(shape);
		}

		private static Canvas CreatePageCanvas(Size pageSize)
		{
			Canvas printCanvas = new Canvas
			{
				Width = pageSize.Width,
				Height = pageSize.Height,
				Background = Brushes.White
			};

			// The dictionary is merged here so that style lookups against this canvas can resolve.
			printCanvas.Resources.MergedDictionaries.Add(new ResourceDictionary { Source = GetResourceUri() });

			return printCanvas;
		}

		private static VisualBrush CreateSafetyLabelBrush(Canvas safetyLabel, PageLayout pageLayout)
		{
			// With no label areas, firstLabelArea is null and reading its InnerBounds throws.
			LabelArea firstLabelArea = pageLayout.LabelRects.FirstOrDefault();
			Size safetyLabelSize = new Size(safetyLabel.Width, safetyLabel.Height);
			Size layoutLabelSize = firstLabelArea.InnerBounds.Size;

			if (!IsLabelAlignedWithLayout(safetyLabelSize, layoutLabelSize))
				safetyLabel.LayoutTransform = new RotateTransform(90);

			return new VisualBrush(safetyLabel);
		}

		/// <summary>
		/// This applies the same test as CreateSafetyLabelBrush to the canvas's Width and Height,
		/// which a LayoutTransform does not change, so both methods reach the same decision.
		/// </summary>
		private static Size GetAlignedSizeOfSafetyLabel(Canvas safetyLabel, PageLayout pageLayout)
		{
			LabelArea firstLabelArea = pageLayout.LabelRects.FirstOrDefault();
			Size safetyLabelSize = new Size(safetyLabel.Width, safetyLabel.Height);
			Size layoutLabelSize = firstLabelArea.InnerBounds.Size;

			if (!IsLabelAlignedWithLayout(safetyLabelSize, layoutLabelSize))
				return safetyLabelSize.SwitchWidthAndHeight();

			return safetyLabelSize;
		}

		private static Uri GetResourceUri()
		{
			return new Uri("/Valrozo.LabelGen.Presentation;component/Source/Services/Printing/Preview/PrintPreviewResources.xaml", UriKind.RelativeOrAbsolute);
		}

		private static Style GetStyle(FrameworkElement context, String key)
		{
			Style style = context.FindResource(key) as Style;
			if (style == null)
				throw new InvalidOperationException(String.Format("Cannot find style with key '{0}'", key));

			return style;
		}

		/// <summary>
		/// The sizes are aligned only when both pass the same longest-side test. Every other
		/// combination, including a size that passes neither test, counts as misaligned and causes
		/// a 90-degree turn.
		/// </summary>
		private static Boolean IsLabelAlignedWithLayout(Size safetyLabelSize, Size layoutLabelSize)
		{
			if (safetyLabelSize.IsWidthLongestSide() && layoutLabelSize.IsWidthLongestSide())
				return true;

			if (safetyLabelSize.IsHeightLongestSide() && layoutLabelSize.IsHeightLongestSide())
				return true;

			return false;
		}
	}
}
