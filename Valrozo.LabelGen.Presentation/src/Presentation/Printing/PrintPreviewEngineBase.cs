/*
 * Holds the drawing steps shared by the preview engines. Callers create a canvas sized to the
 * layout page with the preview dictionary merged in, add a background rectangle, then add one or
 * two named rectangles per label area. A caller-supplied function chooses each rectangle's style.
 * The dictionary must be merged before any style lookup, and the background is added first so
 * later shapes draw over it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using Size = System.Windows.Size;

namespace Valrozo.LabelGen.Presentation.Printing
{
	public class PrintPreviewEngineBase
	{
		protected static void CreateLabelShapes(Canvas previewCanvas, IEnumerable<LabelArea> labelAreas, Func<FrameworkElement, LabelAreaType, RectPosition, Style> getStyle)
		{
			Contract.Requires(previewCanvas != null, "previewCanvas is null.");
			Contract.Requires(labelAreas != null, "labelAreas is null.");
			Contract.Requires(labelAreas.Any(), "labelAreas does not contain an item.");
			Contract.ForAll(labelAreas, area => area != null);

			// The index is 1-based, giving element names such as Label1Outer and Label1Inner, one
			// pair per area.
			Int32 index = 0;
			foreach (LabelArea labelArea in labelAreas)
			{
				index++;
				CreateLabelShape(previewCanvas, labelArea, index, getStyle);
			}
		}

		protected static void CreatePreviewBackGround(Canvas previewCanvas)
		{
			Contract.Requires(previewCanvas != null, "pageLayout is null.");

			// FindResource throws when "Background" is missing. A resource under that key that is
			// not a Style leaves the rectangle with its default look.
			Style backGroundStyle = previewCanvas.FindResource("Background") as Style;
			Rectangle background = new Rectangle
			{
				Width = previewCanvas.Width,
				Height = previewCanvas.Height,
				Style = backGroundStyle,
				Name = "Background"
			};

			previewCanvas.Children.Add(background);
		}

		protected static Canvas CreatePreviewCanvas(PageLayout pageLayout)
		{
			Contract.Requires(pageLayout != null, "pageLayout is null.");

			Canvas previewCanvas = new Canvas
			{
				Width = pageLayout.PageWidth,
				Height = pageLayout.PageHeight
			};

			// Every later FindResource call on this canvas depends on this merge.
			previewCanvas.Resources.MergedDictionaries.Add(new ResourceDictionary { Source = GetResourceUri() });

			return previewCanvas;
		}

		protected static Uri GetResourceUri()
		{
			return new Uri("/Valrozo.LabelGen.Presentation;component/Source/Services/Printing/Preview/PrintPreviewResources.xaml", UriKind.RelativeOrAbsolute);
		}

		/// <summary>
		/// For example, RectPosition.Outer yields "OuterShape", which is appended to the caller's
		/// type prefix.
		/// </summary>
		protected static string GetStyleNamePostfix(RectPosition position)
		{
			switch (position)
			{
				case RectPosition.Inner:
					return "InnerShape";
				case RectPosition.Outer:
					return "OuterShape";
				default:
					throw new NotSupportedException("Unsupported value for enum RectPosition");
			}
		}

		private static void CreateLabelShape(Canvas previewCanvas, LabelArea labelArea, Int32 index, Func<FrameworkElement, LabelAreaType, RectPosition, Style> getStyle)
		{
			CreateRectangle(previewCanvas, labelArea.OuterBounds, getStyle(previewCanvas, labelArea.Type, RectPosition.Outer), String.Format("Label{0}Outer", index));
			// Rect equality compares position and size, so an area without a distinct inner region
			// draws only its outer rectangle.
			if (labelArea.InnerBounds != labelArea.OuterBounds)
				CreateRectangle(previewCanvas, labelArea.InnerBounds, getStyle(previewCanvas, labelArea.Type, RectPosition.Inner), String.Format("Label{0}Inner", index));
		}

		private static void CreateRectangle(Canvas previewCanvas, Rect rect, Style style, String name)
		{
			Rectangle shape = new Rectangle
			{
				Width = rect.Width,
				Height = rect.Height,
				Style = style,
				Name = name
			};
			// These are attached Canvas properties, so the rectangle's position comes from the
			// rect's top-left corner in layout units.
			shape.SetValue(Canvas.LeftProperty, rect.Left);
			shape.SetValue(Canvas.TopProperty, rect.Top);
			previewCanvas.Children.Add(shape);
		}
	}
}
