/*
 * Turns a label layout into a WPF Canvas that can be shown for editing or for output. CreateCanvas
 * sizes the canvas at 100 units per unit of LabelSize and merges a resource dictionary.
 * BuildCanvas then adds layers in a fixed order: a white base, coloured background rectangles,
 * border strokes, a click target covering the whole label, foreground parts chosen by their
 * runtime type, and an optional watermark. Later children draw above earlier ones, so reordering
 * these calls changes what is visible and what receives clicks. Colours, text and images come from
 * binding paths such as Parts[id].ForegroundColor, which resolve against whatever DataContext the
 * canvas is given, and Edit mode adds right-click command bindings that pass the part's DataId.
 */
namespace Valrozo.LabelGen.Presentation
{
  using System;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Data;
  using System.Windows.Input;
  using System.Windows.Media;
  using System.Windows.Shapes;
  using Valrozo.LabelGen.Presentation.Source.LabelBuilder;

  /// <summary>
  /// Stateless apart from its constants: every helper is static and builds new elements on each
  /// call, so one instance can build any number of canvases.
  /// </summary>
  public class LabelBuilder : ILabelBuilder
  {
    /// <summary>
    /// Scales the unscaled largest side of LabelSize into a stroke thickness in GetBorderWidth; a
    /// largest side of 4 gives a stroke of 2.8.
    /// </summary>
    private const double BorderLineMultiplier = 0.7;

    /// <summary>
    /// Font family applied to the watermark, the text blocks and the flow document viewers.
    /// </summary>
    private const string FontFamilyName = "Arial";

    /// <summary>
    /// The literal is a float that widens to double, so the stored value is the float nearest 0.05
    /// rather than exactly 0.05; CreateSignalWord halves it, giving a margin of about 2.5% of the
    /// part's width.
    /// </summary>
    private const double MarginPercentage = 0.05f;
    
    /// <summary>
    /// Builds the specified label layout.
    /// </summary>
    /// <param name="labelLayout">The label layout.</param>
    /// <param name="buildMode">The build mode.</param>
    /// <param name="inEvaluationPeriod">in evaluation period</param>
    /// <returns></returns>
    /// <exception cref="System.ArgumentNullException">labelLayout;labelLayout is null.</exception>
    public Canvas Build(LabelLayout labelLayout, LabelBuilderMode buildMode, bool inEvaluationPeriod)
    {
      // Reject a null layout before any element is created, so a caller never gets a half-built
      // canvas.
      if (labelLayout == null)
      {
        throw new ArgumentNullException("labelLayout", "labelLayout is null.");
      }

      // All construction happens in BuildCanvas; the canvas it returns has no DataContext, so
      // every binding stays unresolved until the caller supplies one.
      return BuildCanvas(labelLayout, buildMode, inEvaluationPeriod);
    }

    /// <summary>
    /// Adds the watermark.
    /// </summary>
    /// <param name="labelCanvas">The label canvas.</param>
    /// <param name="buildMode">The build mode.</param>
    /// <param name="inEvaluationPeriod">in evaluation period.</param>
    private static void AddWatermark(Canvas labelCanvas, LabelBuilderMode buildMode, bool inEvaluationPeriod)
    {
      // Only Output builds during the evaluation period get the watermark; Edit builds never do,
      // whatever the flag says.
      if (!inEvaluationPeriod || buildMode != LabelBuilderMode.Output)
      {
        return;
      }

      // The converter reads "5pt" as points and returns device-independent units, about 6.67 at 96
      // units per inch.
      var fontSizeConverter = new FontSizeConverter();
      // Dark text at alpha 65 of 255 is faint on light areas of the label.
      var darkText = new Label
      {
        Margin = new Thickness(10),
        FontFamily = new FontFamily(FontFamilyName),
        Foreground = new SolidColorBrush(Color.FromArgb(65, 0, 0, 0)),
        FontSize = (double)fontSizeConverter.ConvertFrom("5pt"),
        Content = LabelBuilderResource.DemoVersionMessage
      };

      // A light copy of the same message sits 10 units below the dark one, so one of the two stays
      // readable over both light and dark backgrounds.
      var whiteText = new Label
      {
        Margin = new Thickness(10),
        FontFamily = new FontFamily(FontFamilyName),
        Foreground = new SolidColorBrush(Color.FromArgb(65, 255, 255, 255)),
        FontSize = (double)fontSizeConverter.ConvertFrom("5pt"),
        Content = LabelBuilderResource.DemoVersionMessage
      };

      // This small canvas is never added to the tree; it only serves as the visual that the tiled
      // brush paints.
      var textCanvas = new Canvas { Height = 25, Width = 150 };
      textCanvas.Children.Add(darkText);
      textCanvas.Children.Add(whiteText);

      Canvas.SetLeft(darkText, 0);
      Canvas.SetTop(darkText, 0);
      Canvas.SetLeft(whiteText, 0);
      Canvas.SetTop(whiteText, 10);

      // Absolute units make each tile 160 by 30 however large the label is, so the 150 by 25 text
      // area repeats with a small gap in both directions.
      var textBrush = new VisualBrush(textCanvas)
      {
        TileMode = TileMode.Tile,
        Stretch = Stretch.None,
        Viewport = new Rect(0, 0, 160, 30),
        AlignmentX = AlignmentX.Left,
        ViewportUnits = BrushMappingMode.Absolute
      };

      // The rectangle covers the whole label canvas and, added last, draws above every other
      // layer.
      var watermarkRectangle = new Rectangle
      {
        Width = labelCanvas.Width,
        Height = labelCanvas.Height,
        Fill = textBrush
      };

      labelCanvas.Children.Add(watermarkRectangle);

      Canvas.SetLeft(watermarkRectangle, 0);
      Canvas.SetTop(watermarkRectangle, 0);
    }

    
    /// <summary>
    /// Builds the canvas.
    /// </summary>
    /// <param name="labelLayout">The label layout.</param>
    /// <param name="buildMode">The build mode.</param>
    /// <param name="inEvaluationPeriod">in evaluation period</param>
    /// <returns></returns>
    private static Canvas BuildCanvas(LabelLayout labelLayout, LabelBuilderMode buildMode, bool inEvaluationPeriod)
    {
      // Repeats the public null check because this method dereferences labelLayout straight away.
      if (labelLayout == null)
      {
        throw new ArgumentNullException("labelLayout", "labelLayout is null.");
      }

      // The layer order below sets the drawing order: background, borders, label click target,
      // foreground parts, then watermark.
      Canvas labelCanvas = CreateCanvas(labelLayout);
      CreateLabelBackGround(labelCanvas);
      CreateBackgrounds(labelLayout, labelCanvas);
      CreateBorders(labelLayout, labelCanvas);
      // Added before the foreground parts so their own targets sit above it; clicks on empty areas
      // of the label fall through to this target.
      CreateLabelClickTarget(labelLayout, labelCanvas, buildMode);
      CreateForegroundParts(labelLayout, labelCanvas, buildMode);
      AddWatermark(labelCanvas, buildMode, inEvaluationPeriod);
      return labelCanvas;
    }

    /// <summary>
    /// Creates the backgrounds.
    /// </summary>
    /// <param name="labelLayout">The label layout.</param>
    /// <param name="labelCanvas">The label canvas.</param>
    private static void CreateBackgrounds(
      LabelLayout labelLayout, 
      Canvas labelCanvas)
    {
      // A null collection is treated as having no background parts.
      if (labelLayout.BackgroundParts != null)
      {
        foreach (var backgroundLayoutPart in labelLayout.BackgroundParts)
        {
          // Parts without a ColorInfoId are skipped, so they draw nothing.
          if (!String.IsNullOrEmpty(backgroundLayoutPart.ColorInfoId))
          {
            var geometryGroup = new GeometryGroup();
            var rectangle = new RectangleGeometry(backgroundLayoutPart.Boundary);
            geometryGroup.Children.Add(rectangle);
            var path = new Path
            {
              Data = geometryGroup
            };

            // The fill follows the bound BackgroundColor of the referenced part, so a colour
            // change updates the canvas without rebuilding it.
            path.SetBinding(Shape.FillProperty, new Binding(String.Format("Parts[{0}].BackgroundColor", backgroundLayoutPart.ColorInfoId)));
            labelCanvas.Children.Add(path);
          }
        }
      }
    }
    
    /// <summary>
    /// Creates the borders.
    /// </summary>
    /// <param name="labelLayout">The label layout.</param>
    /// <param name="labelCanvas">The label canvas.</param>
    /// <exception cref="System.InvalidOperationException">unknown border type</exception>
    private static void CreateBorders(LabelLayout labelLayout, Canvas labelCanvas)
    {
      // Null or empty border collections add nothing.
      if (labelLayout.BorderParts != null && labelLayout.BorderParts.Count > 0)
      {
        foreach (BorderLayoutPart borderLayoutPart in labelLayout.BorderParts)
        {
          var geometryGroup = new GeometryGroup();
          Geometry geometry = null;
          // Only two border kinds are handled; any other subclass throws and stops the whole
          // build.
          if (borderLayoutPart is RectangleBorderLayoutPart)
          {
            geometry = new RectangleGeometry(borderLayoutPart.Boundary);
          }
          else if (borderLayoutPart is LineBorderLayoutPart)
          {
            // A line border runs from the boundary's top-left to its bottom-right corner; a
            // zero-height boundary such as (10, 50, 100, 0) gives the horizontal line from (10,
            // 50) to (110, 50).
            geometry = new LineGeometry(borderLayoutPart.Boundary.TopLeft, borderLayoutPart.Boundary.BottomRight);
          }
          else
          {
            throw new InvalidOperationException("unknown border type");
          }

          geometryGroup.Children.Add(geometry);
          var path = new Path
          {
            Data = geometryGroup,
            StrokeThickness = GetBorderWidth(labelLayout)
          };

          if (String.IsNullOrEmpty(borderLayoutPart.ColorInfoId))
          {
            // Without a colour reference the stroke binds to DefaultForegroundColor on the
            // DataContext itself instead of to a part.
            path.SetBinding(Shape.StrokeProperty, new Binding("DefaultForegroundColor"));
          }
          else
          {
            path.SetBinding(Shape.StrokeProperty, new Binding(String.Format("Parts[{0}].ForegroundColor", borderLayoutPart.ColorInfoId)));
          }

          labelCanvas.Children.Add(path);
        }
      }
    }

    /// <summary>
    /// Creates the canvas.
    /// </summary>
    /// <param name="labelLayout">The label layout.</param>
    /// <returns></returns>
    private static Canvas CreateCanvas(LabelLayout labelLayout)
    {
      // Part boundaries are used as canvas coordinates without scaling, so they share these units;
      // a LabelSize of 4 by 2 gives a 400 by 200 canvas.
      var canvas = new Canvas
      {
        Width = labelLayout.LabelSize.Width * 100, 
        Height = labelLayout.LabelSize.Height * 100
      };

      // Merging the dictionary here makes its resources reachable by every element added to this
      // canvas.
      canvas.Resources.MergedDictionaries.Add(new ResourceDictionary
      {
        Source = new Uri("/Valrozo.LabelGen.Presentation;component/Source/LabelBuilder/LabelBuilderResources.xaml", UriKind.RelativeOrAbsolute)
      });

      return canvas;
    }

    /// <summary>
    /// Creates the clp message
    /// </summary>
    /// <param name="part">The message part.</param>
    /// <param name="buildMode">The build mode.</param>
    /// <returns></returns>
    private static UIElement CreateClpMessage(
      ForegroundLayoutPart part, 
      LabelBuilderMode buildMode)
    {
      // The viewer is not hit-testable, so right-clicks pass through it to the grid that holds the
      // edit binding.
      var flowDocumentScrollViewer = new FlowDocumentScrollViewer
      {
        HorizontalAlignment = part.HorizontalContentAlignment, 
        VerticalAlignment = part.VerticalContentAlignment, 
        FontFamily = new FontFamily(FontFamilyName),
        HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled,
        VerticalScrollBarVisibility = ScrollBarVisibility.Disabled,
        IsHitTestVisible = false,
        BorderBrush = Brushes.Transparent
      };

      // Message parts read the FormattedText2 document; contact and product identifier parts use
      // other properties of the same part.
      flowDocumentScrollViewer.SetBinding(FlowDocumentScrollViewer.DocumentProperty, new Binding(String.Format("Parts[{0}].FormattedText2", part.DataId)));
      // A colour reference equal to DataId is treated like no reference and falls back to black.
      if (!String.IsNullOrEmpty(part.ColorInfoId) && part.DataId != part.ColorInfoId)
      {
        flowDocumentScrollViewer.SetBinding(FlowDocumentScrollViewer.ForegroundProperty, new Binding(String.Format("Parts[{0}].ForegroundColor", part.ColorInfoId)));
      }
      else
      {
        flowDocumentScrollViewer.Foreground = new SolidColorBrush(Color.FromRgb(0, 0, 0));
      }

      // A default SolidColorBrush is transparent but not null, which keeps the whole grid
      // hit-testable even where there is no text.
      var clickTarget = new Grid
      {
        Width = part.Boundary.Width, 
        Height = part.Boundary.Height,
        Background = new SolidColorBrush(),
        ToolTip = LabelBuilderResource.ClickToEditMessage, 
        Cursor = Cursors.Hand
      };

      clickTarget.Children.Add(flowDocumentScrollViewer);
      // Tooltip and hand cursor are set in every mode, but only Edit mode adds the right-click
      // command.
      if (buildMode == LabelBuilderMode.Edit)
      {
        var inputBinding = new InputBinding(
          SafetyLabelCommands.EditWordMessage, new MouseGesture(MouseAction.RightClick))
        {
          CommandParameter = part.DataId
        };

        clickTarget.InputBindings.Add(inputBinding);
      }

      return clickTarget;
    }

    /// <summary>
    /// Creates the company identification info.
    /// </summary>
    /// <param name="companyIdentificationLayoutPart">The company identification layout part.</param>
    /// <returns></returns>
    private static UIElement CreateCompanyIdentificationInfo(
      CompanyIdentificationLayoutPart companyIdentificationLayoutPart)
    {
      // Name text does not wrap and is cut with an ellipsis when wider than the boundary.
      var textBlock = new BindableTextBlock
                        {
                          MaxWidth = companyIdentificationLayoutPart.Boundary.Width,
                          MaxHeight = companyIdentificationLayoutPart.Boundary.Height,
                          TextTrimming = TextTrimming.CharacterEllipsis,
                          TextWrapping = TextWrapping.NoWrap,
                          FontFamily =
                            new FontFamily(FontFamilyName),
                          HorizontalAlignment = HorizontalAlignment.Left,
                          VerticalAlignment = VerticalAlignment.Bottom,
                          Foreground = Brushes.DimGray,
                          FontSize = companyIdentificationLayoutPart.Boundary.Height * 0.65
                        };
      // Binds to CompanyName on the DataContext itself, not to an entry in Parts.
      textBlock.SetBinding(TextBlock.TextProperty, new Binding("CompanyName"));

      // Unlike the message parts, any non-empty ColorInfoId overrides the dim grey, even when it
      // equals DataId.
      if (!String.IsNullOrEmpty(companyIdentificationLayoutPart.ColorInfoId))
      {
        textBlock.SetBinding(
          TextBlock.ForegroundProperty,
          new Binding(String.Format("Parts[{0}].ForegroundColor", companyIdentificationLayoutPart.ColorInfoId)));
      }

      // This grid has no background, tooltip or input binding, so right-clicks over it reach the
      // label-wide target below.
      var clickTarget = new Grid
      {
        Width = companyIdentificationLayoutPart.Boundary.Width,
        Height = companyIdentificationLayoutPart.Boundary.Height
      };

      clickTarget.Children.Add(textBlock);
      return clickTarget;
    }

    /// <summary>
    /// Creates the contact.
    /// </summary>
    /// <param name="part">The supplier info part.</param>
    /// <param name="buildMode">The build mode.</param>
    /// <returns></returns>
    private static UIElement CreateContact(
      ForegroundLayoutPart part, 
      LabelBuilderMode buildMode)
    {
      var flowDocumentScrollViewer = new FlowDocumentScrollViewer
      {
        HorizontalAlignment = part.HorizontalContentAlignment, 
        VerticalAlignment = part.VerticalContentAlignment, 
        FontFamily = new FontFamily(FontFamilyName),
        HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled,
        VerticalScrollBarVisibility = ScrollBarVisibility.Disabled,
        IsHitTestVisible = false,
        BorderBrush = Brushes.Transparent
      };

      // Same construction as CreateClpMessage, but the document comes from FormattedText4.
      flowDocumentScrollViewer.SetBinding(FlowDocumentScrollViewer.DocumentProperty, new Binding(String.Format("Parts[{0}].FormattedText4", part.DataId)));
      if (!String.IsNullOrEmpty(part.ColorInfoId) && part.DataId != part.ColorInfoId)
      {
        flowDocumentScrollViewer.SetBinding(FlowDocumentScrollViewer.ForegroundProperty, new Binding(String.Format("Parts[{0}].ForegroundColor", part.ColorInfoId)));
      }
      else
      {
        flowDocumentScrollViewer.Foreground = new SolidColorBrush(Color.FromRgb(0, 0, 0));
      }

      var clickTarget = new Grid
      {
        Width = part.Boundary.Width, 
        Height = part.Boundary.Height,
        Background = new SolidColorBrush(),
        ToolTip = LabelBuilderResource.ClickToEditMessage, 
        Cursor = Cursors.Hand
      };

      clickTarget.Children.Add(flowDocumentScrollViewer);
      if (buildMode == LabelBuilderMode.Edit)
      {
        var inputBinding = new InputBinding(SafetyLabelCommands.EditWordMessage, new MouseGesture(MouseAction.RightClick))
        { 
          CommandParameter = part.DataId
        };

        clickTarget.InputBindings.Add(inputBinding);
      }

      return clickTarget;
    }
    
    /// <summary>
    /// Creates the label click target.
    /// </summary>
    /// <param name="labelCanvas">The label canvas.</param>
    /// <param name="buildMode">The build mode.</param>
    /// <param name="labelLayout">The label layout.</param>
    private static void CreateLabelClickTarget(LabelLayout labelLayout, Canvas labelCanvas, LabelBuilderMode buildMode)
    {
      // A transparent target as large as the canvas catches clicks on every area the foreground
      // parts do not cover, including borders and backgrounds.
      var clickTarget = new Grid
      {
        Width = labelCanvas.Width, 
        Height = labelCanvas.Height,
        Background = new SolidColorBrush(),
        ToolTip = LabelBuilderResource.ClickToEditMessage, 
        Cursor = Cursors.Hand
      };

      if (buildMode == LabelBuilderMode.Edit)
      {
        var inputBinding = new InputBinding(SafetyLabelCommands.EditWordMessage, new MouseGesture(MouseAction.RightClick))
        { 
          CommandParameter = labelLayout.DataId
        };

        clickTarget.InputBindings.Add(inputBinding);
      }

      labelCanvas.Children.Add(clickTarget);
    }

    /// <summary>
    /// Creates the foreground parts.
    /// </summary>
    /// <param name="labelLayout">The label layout.</param>
    /// <param name="labelCanvas">The label canvas.</param>
    /// <param name="buildMode">The build mode.</param>
    /// <exception cref="System.InvalidOperationException">unknown foreground type</exception>
    private static void CreateForegroundParts(LabelLayout labelLayout, Canvas labelCanvas, LabelBuilderMode buildMode)
    {
      // Null or empty foreground collections add nothing.
      if (labelLayout.ForegroundParts != null && labelLayout.ForegroundParts.Count > 0)
      {
        // Every branch either assigns element or throws, so an element from an earlier iteration
        // is never added twice.
        UIElement element = null;
        foreach (var foregroundLayoutPart in labelLayout.ForegroundParts)
        {
          // The first type check that matches decides which builder runs.
          if (foregroundLayoutPart is SymbolLayoutPart)
          {
            element = CreateSymbol(foregroundLayoutPart as SymbolLayoutPart, buildMode);
          }
          else if (foregroundLayoutPart is WordMessageLayoutPart)
          {
            element = CreateWordMessage(foregroundLayoutPart as WordMessageLayoutPart, buildMode);
          }
          else if (foregroundLayoutPart is SignalWordLayoutPart)
          {
            element = CreateSignalWord(foregroundLayoutPart as SignalWordLayoutPart, buildMode);
          }
          else if (foregroundLayoutPart is ReorderLayoutPart)
          {
            element = CreateReorderInfo(foregroundLayoutPart as ReorderLayoutPart, buildMode);
          }
          else if (foregroundLayoutPart is CompanyIdentificationLayoutPart)
          {
            element = CreateCompanyIdentificationInfo(
              foregroundLayoutPart as CompanyIdentificationLayoutPart);
          }
          else if (foregroundLayoutPart is ClpNominalQuantityLayoutPart)
          {
            element = CreateQuantity(foregroundLayoutPart, buildMode);
          }
          else if (foregroundLayoutPart is ClpProductIdentifiersLayoutPart)
          {
            element = CreateProductIdentifiers(foregroundLayoutPart, buildMode);
          }
          else if (foregroundLayoutPart is ClpMessageLayoutPart)
          {
            element = CreateClpMessage(foregroundLayoutPart, buildMode);
          }
          else if (foregroundLayoutPart is ClpSupplierInfoLayoutPart)
          {
            element = CreateContact(foregroundLayoutPart, buildMode);
          }
          else
          {
            throw new InvalidOperationException("unknown foreground type");
          }

          // Each element is placed at its boundary's top-left corner; its size was already set by
          // its builder.
          labelCanvas.Children.Add(element);
          Canvas.SetLeft(element, foregroundLayoutPart.Boundary.Left);
          Canvas.SetTop(element, foregroundLayoutPart.Boundary.Top);
        }
      }
    }
    
    /// <summary>
    /// Creates the label back ground.
    /// </summary>
    /// <param name="labelCanvas">The label canvas.</param>
    private static void CreateLabelBackGround(Canvas labelCanvas)
    {
      var geometryGroup = new GeometryGroup();
      // The white base covers the full canvas and, added first, lies beneath every other layer, so
      // areas without a background part stay white rather than transparent.
      var rectangle = new RectangleGeometry(new Rect(0, 0, labelCanvas.Width, labelCanvas.Height));
      geometryGroup.Children.Add(rectangle);
      var path = new Path
      {
        Data = geometryGroup, 
        Fill = new SolidColorBrush(Color.FromRgb(255, 255, 255))
      };

      labelCanvas.Children.Add(path);
    }

    /// <summary>
    /// Creates the product identifiers.
    /// </summary>
    /// <param name="part">The product identifiers part.</param>
    /// <param name="buildMode">The build mode.</param>
    /// <returns></returns>
    private static UIElement CreateProductIdentifiers(ForegroundLayoutPart part, LabelBuilderMode buildMode)
    {
      var flowDocumentScrollViewer = new FlowDocumentScrollViewer
      {
        HorizontalAlignment = part.HorizontalContentAlignment, 
        VerticalAlignment = part.VerticalContentAlignment, 
        FontFamily = new FontFamily(FontFamilyName),
        HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled,
        VerticalScrollBarVisibility = ScrollBarVisibility.Disabled,
        IsHitTestVisible = false,
        BorderBrush = Brushes.Transparent
      };

      // Same construction as CreateClpMessage, but the document comes from FormattedText3.
      flowDocumentScrollViewer.SetBinding(FlowDocumentScrollViewer.DocumentProperty, new Binding(String.Format("Parts[{0}].FormattedText3", part.DataId)));
      if (!String.IsNullOrEmpty(part.ColorInfoId) && part.DataId != part.ColorInfoId)
      {
        flowDocumentScrollViewer.SetBinding(FlowDocumentScrollViewer.ForegroundProperty, new Binding(String.Format("Parts[{0}].ForegroundColor", part.ColorInfoId)));
      }
      else
      {
        flowDocumentScrollViewer.Foreground = new SolidColorBrush(Color.FromRgb(0, 0, 0));
      }

      var clickTarget = new Grid
      {
        Width = part.Boundary.Width, 
        Height = part.Boundary.Height,
        Background = new SolidColorBrush(),
        ToolTip = LabelBuilderResource.ClickToEditMessage, 
        Cursor = Cursors.Hand
      };

      clickTarget.Children.Add(flowDocumentScrollViewer);
      if (buildMode == LabelBuilderMode.Edit)
      {
        var inputBinding = new InputBinding(SafetyLabelCommands.EditWordMessage, new MouseGesture(MouseAction.RightClick))
        { 
          CommandParameter = part.DataId
        };

        clickTarget.InputBindings.Add(inputBinding);
      }

      return clickTarget;
    }

    /// <summary>
    /// Creates the quantity.
    /// </summary>
    /// <param name="part">The quantity.</param>
    /// <param name="buildMode">The build mode.</param>
    /// <returns></returns>
    private static UIElement CreateQuantity(ForegroundLayoutPart part, LabelBuilderMode buildMode)
    {
      // Text wraps inside the boundary and is trimmed with an ellipsis once MaxHeight is reached.
      var textBlock = new BindableTextBlock
      {
        MaxWidth = part.Boundary.Width, 
        MaxHeight = part.Boundary.Height,
        TextTrimming = TextTrimming.CharacterEllipsis,
        TextWrapping = TextWrapping.Wrap,
        FontFamily = new FontFamily(FontFamilyName),
        VerticalAlignment = part.VerticalContentAlignment,
        HorizontalAlignment = part.HorizontalContentAlignment
      };

      // Inlines and font size are both bound, so formatting and size follow the part's data.
      textBlock.SetBinding(BindableTextBlock.BoundInlineProperty, new Binding(String.Format("Parts[{0}].FormattedText", part.DataId)));
      textBlock.SetBinding(TextBlock.FontSizeProperty, new Binding(String.Format("Parts[{0}].TextSize", part.DataId)));
      if (!String.IsNullOrEmpty(part.ColorInfoId) && part.DataId != part.ColorInfoId)
      {
        textBlock.SetBinding(TextBlock.ForegroundProperty, new Binding(String.Format("Parts[{0}].ForegroundColor", part.ColorInfoId)));
      }
      else
      {
        textBlock.Foreground = new SolidColorBrush(Color.FromRgb(0, 0, 0));
      }

      var clickTarget = new Grid
      {
        Width = part.Boundary.Width, 
        Height = part.Boundary.Height,
        Background = new SolidColorBrush(),
        ToolTip = LabelBuilderResource.ClickToEditMessage, 
        Cursor = Cursors.Hand
      };

      clickTarget.Children.Add(textBlock);
      if (buildMode == LabelBuilderMode.Edit)
      {
        var inputBinding = new InputBinding(SafetyLabelCommands.EditWordMessage, new MouseGesture(MouseAction.RightClick))
        { 
          CommandParameter = part.DataId
        };

        clickTarget.InputBindings.Add(inputBinding);
      }

      return clickTarget;
    }

    /// <summary>
    /// Creates the reorder info.
    /// </summary>
    /// <param name="reorderLayoutPart">The reorder layout part.</param>
    /// <param name="buildMode">The build mode.</param>
    /// <returns></returns>
    private static UIElement CreateReorderInfo(ReorderLayoutPart reorderLayoutPart, LabelBuilderMode buildMode)
    {
      // Reorder text is right-aligned on the bottom edge, at 65% of the boundary height, and does
      // not wrap.
      var textBlock = new BindableTextBlock
                        {
                          MaxWidth = reorderLayoutPart.Boundary.Width,
                          MaxHeight = reorderLayoutPart.Boundary.Height,
                          TextTrimming = TextTrimming.CharacterEllipsis,
                          TextWrapping = TextWrapping.NoWrap,
                          FontFamily = new FontFamily(FontFamilyName),
                          HorizontalAlignment = HorizontalAlignment.Right,
                          VerticalAlignment = VerticalAlignment.Bottom,
                          Foreground = Brushes.DimGray,
                          FontSize = reorderLayoutPart.Boundary.Height * 0.65
                        };

      textBlock.SetBinding(TextBlock.TextProperty, new Binding(String.Format("Parts[{0}].Text", reorderLayoutPart.DataId)));
      if (!String.IsNullOrEmpty(reorderLayoutPart.ColorInfoId))
      {
        textBlock.SetBinding(
          TextBlock.ForegroundProperty,
          new Binding(String.Format("Parts[{0}].ForegroundColor", reorderLayoutPart.ColorInfoId)));
      }

      // With no background the grid is not hit-testable itself, so only the area of the text block
      // accepts the right-click.
      var clickTarget = new Grid
      {
        Width = reorderLayoutPart.Boundary.Width, 
        Height = reorderLayoutPart.Boundary.Height,
        ToolTip = LabelBuilderResource.ClickToEditMessage, 
        Cursor = Cursors.Hand
      };

      if (buildMode == LabelBuilderMode.Edit)
      {
        // Reorder info opens label properties rather than the word-message editor.
        var inputBinding = new InputBinding(
          SafetyLabelCommands.EditLabelProperties, new MouseGesture(MouseAction.RightClick))
        {
          CommandParameter = reorderLayoutPart.DataId
        };

        clickTarget.InputBindings.Add(inputBinding);
      }

      clickTarget.Children.Add(textBlock);
      return clickTarget;
    }

    /// <summary>
    /// Creates the signal word.
    /// </summary>
    /// <param name="signalWord">The signal word.</param>
    /// <param name="buildMode">The build mode.</param>
    /// <returns></returns>
    private static UIElement CreateSignalWord(SignalWordLayoutPart signalWord, LabelBuilderMode buildMode)
    {
      // With a 200 by 40 boundary the margin is about 5, the grid about 190 by 30, and the font
      // and image size about 30.
      var margin = signalWord.Boundary.Width * MarginPercentage * 0.5;
      var clickTarget = new Grid
                          {
                            Margin = new Thickness(margin),
                            Width = signalWord.Boundary.Width - margin * 2, 
                            Height = signalWord.Boundary.Height - margin * 2,
                            ToolTip = LabelBuilderResource.ClickToEditMessage, Cursor = Cursors.Hand
                          };

      // Star columns on both sides of an Auto column center the image and text as one group within
      // the grid.
      clickTarget.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
      clickTarget.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Auto) });
      clickTarget.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

      var fontSize = signalWord.Boundary.Height - margin * 2;

      var img = new Image { Height = fontSize, Width = fontSize };
      // Image and text bind to the same part, the image sized as a square matching the text
      // height.
      img.SetBinding(Image.SourceProperty, new Binding(String.Format("Parts[{0}].ImageSource", signalWord.DataId)));

      var txt = new TextBlock
      {
        Margin = new Thickness(3, 0, 0, 0),
        VerticalAlignment = VerticalAlignment.Center,
        TextTrimming = TextTrimming.CharacterEllipsis,
        TextWrapping = TextWrapping.Wrap,
        FontFamily = new FontFamily(FontFamilyName),
        FontSize = fontSize
      };

      txt.SetValue(TextBlock.FontWeightProperty, FontWeights.ExtraBold);
      txt.SetBinding(TextBlock.TextProperty, new Binding(String.Format("Parts[{0}].Text", signalWord.DataId)));
      // The signal word colour comes from its own DataId entry, not from a ColorInfoId.
      txt.SetBinding(TextBlock.ForegroundProperty, new Binding(String.Format("Parts[{0}].ForegroundColor", signalWord.DataId)));

      // need to use a viewbox because we need to restrict the size so the text can wrap
      var viewBox = new Viewbox
      {
        Height = fontSize,
        MaxWidth = clickTarget.Width - fontSize - fontSize,
        Stretch = Stretch.Fill,
        StretchDirection = StretchDirection.DownOnly,
        Child = txt
      };

      var innerPanel = new StackPanel { Orientation = Orientation.Horizontal };
      innerPanel.Children.Add(img);
      innerPanel.Children.Add(viewBox);

      clickTarget.Children.Add(innerPanel);
      // Column 1 is the Auto column between the two star columns.
      Grid.SetColumn(innerPanel, 1);
      if (buildMode == LabelBuilderMode.Edit)
      {
        // Signal words open the hazard severity panel.
        var inputBinding = new InputBinding(SafetyLabelCommands.EditHazardSeverityPanel, new MouseGesture(MouseAction.RightClick))
        {
          CommandParameter = signalWord.DataId
        };

        clickTarget.InputBindings.Add(inputBinding);
      }

      return clickTarget;
    }

    /// <summary>
    /// Creates the symbol.
    /// </summary>
    /// <param name="symbol">The symbol.</param>
    /// <param name="buildMode">The build mode.</param>
    /// <returns></returns>
    private static UIElement CreateSymbol(SymbolLayoutPart symbol, LabelBuilderMode buildMode)
    {
      var grid = new Grid { Width = symbol.Boundary.Width, Height = symbol.Boundary.Height };
      // In diamond mode the grid keeps a null background so its corners outside the diamond are
      // not hit-testable.
      if (!symbol.RenderForDiamondShape)
      {
        grid.Background = new SolidColorBrush();
        grid.ToolTip = LabelBuilderResource.ClickToEditMessage;
        grid.Cursor = Cursors.Hand;
      }

      Shape clickTarget = null;
      if (symbol.RenderForDiamondShape)
      {
        // Side = width / sqrt(2), so the square's diagonal equals the boundary width once rotated;
        // a width of 100 gives a side of about 70.71.
        var squareSide = Math.Sqrt(0.5 * Math.Pow(symbol.Boundary.Width, 2));
        clickTarget = new Rectangle
        {
          Width = squareSide, 
          Height = squareSide,
          ToolTip = LabelBuilderResource.ClickToEditMessage, 
          Cursor = Cursors.Hand,
          Fill = new SolidColorBrush(),
          RenderTransform = new RotateTransform(45),
          RenderTransformOrigin = new Point(0.5, 0.5)
        };

        grid.Children.Add(clickTarget);
      }

      var img = new Image
      {
        Width = symbol.Boundary.Width, 
        Height = symbol.Boundary.Height, 
        IsHitTestVisible = false
      };

      grid.Children.Add(img);
      img.SetBinding(Image.SourceProperty, new Binding(String.Format("Parts[{0}].ImageSource", symbol.DataId)));

      if (buildMode == LabelBuilderMode.Edit)
      {
        // The command goes on the diamond in diamond mode and on the whole grid otherwise,
        // matching where hit-testing is enabled.
        UIElement uiElement = symbol.RenderForDiamondShape ? (UIElement)clickTarget : grid;
        uiElement.InputBindings.Add(
          new InputBinding(SafetyLabelCommands.EditSymbol, new MouseGesture(MouseAction.RightClick))
          { 
            CommandParameter = symbol.DataId
          });
      }

      return grid;
    }

    /// <summary>
    /// Creates the word message.
    /// </summary>
    /// <param name="wordMessage">The word message.</param>
    /// <param name="buildMode">The build mode.</param>
    /// <returns></returns>
    private static UIElement CreateWordMessage(WordMessageLayoutPart wordMessage, LabelBuilderMode buildMode)
    {
      // The rectangle starts at (0, 0), so inner rectangles from it are in the part's local
      // coordinates.
      var supplementaryContainer = new Rect
      {
        Width = wordMessage.Boundary.Width,
        Height = wordMessage.Boundary.Height
      };

      // The margin is 2.5% of the largest side, tripled for a supplementary sign; a 200 by 100
      // part gives 5, or 15 as a supplementary sign.
      var margin = supplementaryContainer.GetLargestSide()*0.025*(wordMessage.RenderAsSupplementarySign ? 3 : 1);
      Rect bounds = supplementaryContainer.GetInnerRect(new Thickness(margin));

      var textBlock = new BindableTextBlock
      {
        MaxWidth = bounds.Width,
        MaxHeight = bounds.Height,
        TextTrimming = TextTrimming.CharacterEllipsis,
        TextWrapping = TextWrapping.Wrap,
        FontFamily = new FontFamily(FontFamilyName),
        HorizontalAlignment = wordMessage.HorizontalContentAlignment,
        VerticalAlignment = wordMessage.VerticalContentAlignment
      };

      textBlock.SetBinding(BindableTextBlock.BoundInlineProperty, new Binding(String.Format("Parts[{0}].FormattedText", wordMessage.DataId)));
      textBlock.SetBinding(TextBlock.FontSizeProperty, new Binding(String.Format("Parts[{0}].TextSize", wordMessage.DataId)));

      if (!String.IsNullOrEmpty(wordMessage.ColorInfoId) && wordMessage.DataId != wordMessage.ColorInfoId)
      {
        textBlock.SetBinding(TextBlock.ForegroundProperty, new Binding(String.Format("Parts[{0}].ForegroundColor", wordMessage.ColorInfoId)));
      }
      else
      {
        textBlock.Foreground = new SolidColorBrush(Color.FromRgb(0, 0, 0));
      }

      // The grid's Margin offsets it inside the supplementary canvas; in the plain case it is
      // returned and placed by its boundary's top-left.
      var clickTarget = new Grid
      {
        Width = bounds.Width,
        Height = bounds.Height,
        Margin = new Thickness(margin), 
        Background = new SolidColorBrush(),
        ToolTip = LabelBuilderResource.ClickToEditMessage, 
        Cursor = Cursors.Hand
      };

      clickTarget.Children.Add(textBlock);
      if (buildMode == LabelBuilderMode.Edit)
      {
        var inputBinding = new InputBinding(SafetyLabelCommands.EditWordMessage, new MouseGesture(MouseAction.RightClick))
        { 
          CommandParameter = wordMessage.DataId
        };

        clickTarget.InputBindings.Add(inputBinding);
      }
      
      if (wordMessage.RenderAsSupplementarySign)
      {
        var geometryGroup = new GeometryGroup();
        // The outer and inner rectangles are inset by margin and twice margin; a GeometryGroup
        // fills with EvenOdd by default, so only the ring between them is painted.
        var outerRectangle = new RectangleGeometry(supplementaryContainer.GetInnerRect(new Thickness(margin)));

        geometryGroup.Children.Add(outerRectangle);
        var innerRectangle = new RectangleGeometry(supplementaryContainer.GetInnerRect(new Thickness(margin * 2)));
        geometryGroup.Children.Add(innerRectangle);

        var supplementaryBorder = new Path { Data = geometryGroup };
        // The frame uses the same colour rule as the text: a distinct ColorInfoId binds, otherwise
        // black.
        if (!String.IsNullOrEmpty(wordMessage.ColorInfoId) && wordMessage.DataId != wordMessage.ColorInfoId)
        {
          supplementaryBorder.SetBinding(
            Shape.FillProperty, 
            new Binding(String.Format("Parts[{0}].ForegroundColor", wordMessage.ColorInfoId)));
        }
        else
        {
          supplementaryBorder.Fill = new SolidColorBrush(Color.FromRgb(0, 0, 0));
        }

        var canvas = new Canvas
        {
          Width = wordMessage.Boundary.Width, 
          Height = wordMessage.Boundary.Height
        };

        // The frame is added before the click target, so the text and its target draw above it.
        canvas.Children.Add(supplementaryBorder);
        canvas.Children.Add(clickTarget);
        return canvas;
      }

      return clickTarget;
    }
    
    /// <summary>
    /// Gets the width of the border.
    /// </summary>
    /// <param name="labelLayout">The label layout.</param>
    /// <returns>
    /// The width of the border lines depending upon the dimensions of the label.
    /// </returns>
    private static double GetBorderWidth(LabelLayout labelLayout)
    {
      // Uses the unscaled LabelSize, so the thickness does not follow the ×100 factor that
      // CreateCanvas applies to the canvas size.
      return labelLayout.LabelSize.GetLargestSide() * BorderLineMultiplier;
    }
  }
}
