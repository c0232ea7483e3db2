/*
 * Builds WPF canvases for the page-configuration screen. It produces either an error sign taken
 * from the shared preview resource dictionary, or a page-sized preview whose label rectangles are
 * drawn by the base class using styles this class selects. Every area type gets the same style
 * prefix here, so Print, Skip and Empty areas look alike.
 */
using System;
using System.Diagnostics.Contracts;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Valrozo.LabelGen.Presentation.Printing
{
	public class PageConfigurationPreviewEngine : PrintPreviewEngineBase
	{
		public static Canvas CreateErrorView()
		{
			Canvas previewCanvas = new Canvas();
			// The dictionary must be merged before the FindResource call below, because that
			// lookup starts at this canvas's own resources.
			previewCanvas.Resources.MergedDictionaries.Add(new ResourceDictionary { Source = GetResourceUri() });
			
			DrawingGroup drawingGroup = previewCanvas.FindResource("ErrorSign") as DrawingGroup;
			DrawingImage drawingImage = new DrawingImage(drawingGroup);

			// The canvas takes the drawing's own width and height, so the image fills it exactly.
			drawingImage.Freeze();
			previewCanvas.Width = drawingImage.Width;
			previewCanvas.Height = drawingImage.Height;

			Image image = new Image { Source = drawingImage };
			previewCanvas.Children.Add(image);

			return previewCanvas;
		}

		public static Canvas CreatePageSetupPreview(PageLayout pageLayout)
		{
			Contract.Requires(pageLayout != null, "pageLayout is null.");

			Canvas previewCanvas = CreatePreviewCanvas(pageLayout);

			CreatePreviewBackGround(previewCanvas);

			CreateLabelShapes(previewCanvas, pageLayout.LabelRects, GetLabelStyle);

			return previewCanvas;
		}

		private static String GetStyleName(LabelAreaType labelAreaType)
		{
			switch (labelAreaType)
			{
				case LabelAreaType.Print:
					return "PageConfigurationLabel";
				default:
                    return "PageConfigurationLabel";
			}
		}

		private static Style GetLabelStyle(FrameworkElement context, LabelAreaType labelAreaType, RectPosition position)
		{
			// For example, a Print area's outer rectangle resolves to the key
			// "PageConfigurationLabelOuterShape".
			String key = String.Format("{0}{1}", GetStyleName(labelAreaType), GetStyleNamePostfix(position));

			// FindResource throws when the key is absent, so the null check only catches a
			// resource under this key that is not a Style.
			Style style = context.FindResource(key) as Style;
			if (style == null)
				throw new InvalidOperationException(String.Format("Cannot find style with key '{0}'", key));

			return style;
		}
	}
}
