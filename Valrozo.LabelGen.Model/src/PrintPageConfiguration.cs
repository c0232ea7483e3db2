namespace Valrozo.LabelGen.Model
{
  using System;
  using System.Diagnostics.Contracts;

  /// <summary>
  /// A configuration of pages and labels consisting of dimensions, rows, columns and margins.
  /// </summary>
  public class PrintPageConfiguration
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="PrintPageConfiguration"/> class.
    /// </summary>
    /// <param name="id">An identifier of the configuration.</param>
    /// <param name="orderURL">An URL to where the label can be ordered from.</param>
    /// <param name="name">The name of the configuration.</param>
    /// <param name="pageWidth">The page width.</param>
    /// <param name="pageHeight">The page height.</param>
    /// <param name="labelWidth">
    /// The label width. This value must be bigger than zero
    /// and must not exceed pageWidth after adding margins.
    /// </param>
    /// <param name="labelHeight">
    /// The label height. This value must be bigger than zero
    /// and must not exceed pageHeight after adding margins.
    /// </param>
    /// <param name="numberOfColumns">
    /// The number of columns. This value must be bigger than zero
    /// and all columns must fit within the pageWidth after adding margins.
    /// </param>
    /// <param name="numberOfRows">
    /// The number of rows. This value must be bigger than zero
    /// and all rows must fit within the pageHeight after adding margins.
    /// </param>
    /// <param name="labelPaddingLeft">
    /// The left padding in label.
    /// This value must be bigger than or equal to zero
    /// and does not exceed labelWidth after adding margins.
    /// Also labelPaddingLeft + labelPaddingRight must be less than labelWidth.
    /// </param>
    /// <param name="labelPaddingTop">
    /// The top padding in label.
    /// This value must be bigger than or equal to zero
    /// and does not exceed labelHeight after adding margins.
    /// Also labelPaddingTop + labelPaddingBottom must be less than labelHeight.
    /// </param>
    /// <param name="labelPaddingRight">
    /// The right padding in label.
    /// This value must be bigger than or equal to zero
    /// and does not exceed labelWidth after adding margins.
    /// Also labelPaddingLeft + labelPaddingRight must be less than labelWidth.
    /// </param>
    /// <param name="labelPaddingBottom">
    /// The bottom padding in label.
    /// This value must be bigger than or equal to zero
    /// and does not exceed labelHeight after adding margins.
    /// Also labelPaddingTop + labelPaddingBottom must be less than labelHeight.
    /// </param>
    /// <param name="pageMarginLeft">
    /// The left page margin.
    /// This value must be bigger than or equal to zero
    /// and all columns must fit within the pageHeight after adding margins.
    /// </param>
    /// <param name="pageMarginTop">
    /// The top page margin.
    /// This value must be bigger than or equal to zero
    /// and all rows must fit within the pageHeight after adding margins.
    /// </param>
    /// <param name="pageMarginHorizontal">
    /// The horizontal page margin between two labels in the same row.
    /// This value must be bigger than or equal to zero
    /// and all columns must fit within the pageWidth after adding margins.
    /// </param>
    /// <param name="pageMarginVertical">
    /// The vertical page margin between two labels in the same column.
    /// This value must be bigger than or equal to zero
    /// and all rows must fit within the pageHeight after adding margins.
    /// </param>
    public PrintPageConfiguration(
      string id,
      string orderURL,
      string name,
      Length pageWidth,
      Length pageHeight,
      Length labelWidth,
      Length labelHeight,
      int numberOfColumns,
      int numberOfRows,
      Length labelPaddingLeft,
      Length labelPaddingTop,
      Length labelPaddingRight,
      Length labelPaddingBottom,
      Length pageMarginLeft,
      Length pageMarginTop,
      Length pageMarginHorizontal,
      Length pageMarginVertical)
    {
      // Each failed Requires throws ArgumentException, and the string becomes its message. These
      // checks run before any property is assigned.
      Requires(ValueIsNotOrNullEmpty(id), "id");
      Requires(ValueIsNotOrNullEmpty(id), "orderURL");
      Requires(ValueIsGreaterThanZero(labelHeight), "labelHeight)");
      Requires(ValueIsEqualToOrGreaterThanZero(labelPaddingBottom), "labelPaddingBottom");
      Requires(ValueIsEqualToOrGreaterThanZero(labelPaddingLeft), "labelPaddingLeft");
      Requires(ValueIsEqualToOrGreaterThanZero(labelPaddingRight), "labelPaddingRight");
      Requires(ValueIsEqualToOrGreaterThanZero(labelPaddingTop), "labelPaddingTop");
      Requires(ValueIsGreaterThanZero(labelWidth), "labelWidth)");
      Requires(ValueIsNotOrNullEmpty(name), "name");
      Requires(ValueIsGreaterThanZero(numberOfColumns), "numberOfColumns");
      Requires(ValueIsGreaterThanZero(numberOfRows), "numberOfRows");
      Requires(ValueIsGreaterThanZero(pageHeight), "pageHeight");
      Requires(ValueIsEqualToOrGreaterThanZero(pageMarginHorizontal), "pageMarginHorizontal");
      Requires(ValueIsEqualToOrGreaterThanZero(pageMarginLeft), "pageMarginLeft");
      Requires(ValueIsEqualToOrGreaterThanZero(pageMarginTop), "pageMarginTop");
      Requires(ValueIsEqualToOrGreaterThanZero(pageMarginVertical), "pageMarginVertical");
      Requires(ValueIsGreaterThanZero(pageWidth), "pageWidth");

      // All properties must be set before the fit checks below, because those checks read them
      // back through the instance overloads.
      this.Id = id;
      this.OrderURL = orderURL;
      this.Name = name;
      this.PageWidth = pageWidth;
      this.PageHeight = pageHeight;
      this.LabelWidth = labelWidth;
      this.LabelHeight = labelHeight;
      this.NumberOfColumns = numberOfColumns;
      this.NumberOfRows = numberOfRows;
      this.LabelPaddingLeft = labelPaddingLeft;
      this.LabelPaddingTop = labelPaddingTop;
      this.LabelPaddingRight = labelPaddingRight;
      this.LabelPaddingBottom = labelPaddingBottom;
      this.PageMarginLeft = pageMarginLeft;
      this.PageMarginTop = pageMarginTop;
      this.PageMarginHorizontal = pageMarginHorizontal;
      this.PageMarginVertical = pageMarginVertical;

      // The checks run in a fixed order, and the first one that fails decides which message the
      // caller sees.
      if (!this.LabelsFitHorizontallyOnPage())
      {
        throw new InvalidOperationException("Labels do not fit horizontally on page");
      }

      if (!this.LabelsFitVerticallyOnPage())
      {
        throw new InvalidOperationException("Labels do not fit vertically on page");
      }

      if (!this.HorizontalPaddingInLabelDoNotExceedLabelWidth())
      {
        throw new InvalidOperationException("Horizontal padding in label exceed LabelWidth");
      }

      if (!this.VerticalPaddingInLabelDoNotExceedLabelHeight())
      {
        throw new InvalidOperationException("Vertical padding in label exceed LabelHeight");
      }
    }

    /// <summary>
    /// Gets an identifier of the configuration.
    /// </summary>
    public string Id { get; private set; }

    /// <summary>
    /// Gets the label height.
    /// </summary>
    public Length LabelHeight { get; private set; }

    /// <summary>
    /// Gets the label padding bottom.
    /// </summary>
    public Length LabelPaddingBottom { get; private set; }

    /// <summary>
    /// Gets the label padding left.
    /// </summary>
    public Length LabelPaddingLeft { get; private set; }

    /// <summary>
    /// Gets the label padding right.
    /// </summary>
    public Length LabelPaddingRight { get; private set; }

    /// <summary>
    /// Gets the label padding top.
    /// </summary>
    public Length LabelPaddingTop { get; private set; }

    /// <summary>
    /// Gets the label width.
    /// </summary>
    public Length LabelWidth { get; private set; }

    /// <summary>
    /// Gets the name of the configuration.
    /// </summary>
    public string Name { get; private set; }

    /// <summary>
    /// Gets the number of columns.
    /// </summary>
    public int NumberOfColumns { get; private set; }

    /// <summary>
    /// Gets the number of rows.
    /// </summary>
    public int NumberOfRows { get; private set; }

    /// <summary>
    /// Gets the order URL.
    /// </summary>
    public string OrderURL { get; private set; }

    /// <summary>
    /// Gets the page height.
    /// </summary>
    public Length PageHeight { get; private set; }

    /// <summary>
    /// Gets the page margin horizontal.
    /// </summary>
    public Length PageMarginHorizontal { get; private set; }

    /// <summary>
    /// Gets the page margin left.
    /// </summary>
    public Length PageMarginLeft { get; private set; }

    /// <summary>
    /// Gets the page margin top.
    /// </summary>
    public Length PageMarginTop { get; private set; }

    /// <summary>
    /// Gets the page margin vertical.
    /// </summary>
    public Length PageMarginVertical { get; private set; }

    /// <summary>
    /// Gets the page width.
    /// </summary>
    public Length PageWidth { get; private set; }

    /// <summary>
    /// Check if labelPaddingLeft + labelPaddingRight are smaller than labelWidth.
    /// </summary>
    /// <param name="labelWidth">The label width.</param>
    /// <param name="labelPaddingLeft">The label padding left.</param>
    /// <param name="labelPaddingRight">The label padding right.</param>
    /// <returns>True if padding is OK.</returns>
    [Pure]
    public static bool HorizontalPaddingInLabelDoNotExceedLabelWidth(Length labelWidth, Length labelPaddingLeft, Length labelPaddingRight)
    {
      Contract.Requires(labelWidth != null, "labelWidth is null.");
      Contract.Requires(labelPaddingLeft != null, "labelPaddingLeft is null.");
      Contract.Requires(labelPaddingRight != null, "labelPaddingRight is null.");

      // Padding equal to the label width still passes, because the test uses <= and not <.
      var sumOfPadding = labelPaddingLeft.ValueInMeters + labelPaddingRight.ValueInMeters;

      // Using round to ensure accuracity.
      var labelFits = Math.Round(sumOfPadding, 4) <= Math.Round(labelWidth.ValueInMeters, 4);
      return labelFits;
    }

    /// <summary>
    /// Check if all labels fit horizontally on the page.
    /// </summary>
    /// <param name="pageWidth">The page width.</param>
    /// <param name="labelWidth">The label width.</param>
    /// <param name="numberOfColumns">The number of columns.</param>
    /// <param name="pageMarginLeft">The left margin of page.</param>
    /// <param name="pageMarginHorizontal">The horizontal margin between columns.</param>
    /// <returns>True if all labels fit horizontally on the page.</returns>
    [Pure]
    public static bool LabelsFitHorizontallyOnPage(Length pageWidth, Length labelWidth, int numberOfColumns, Length pageMarginLeft, Length pageMarginHorizontal)
    {
      Contract.Requires(pageWidth != null, "pageWidth is null.");
      Contract.Requires(labelWidth != null, "labelWidth is null.");
      Contract.Requires(ValueIsGreaterThanZero(numberOfColumns));
      Contract.Requires(pageMarginLeft != null, "pageMarginLeft is null.");
      Contract.Requires(pageMarginHorizontal != null, "pageMarginHorizontal is null.");

      // The left margin is counted twice because it is also used as the right outer margin.
      var rightMarginPageMargin = pageMarginLeft.ValueInMeters * 2;
      var totalHorizontalPageMargin = (numberOfColumns - 1) * pageMarginHorizontal.ValueInMeters;
      var totalLabelWidth = numberOfColumns * labelWidth.ValueInMeters;

      // Example: a 0.210 m page with a 0.01 m left margin and 3 columns of 0.06 m with 0.005 m
      // gaps needs 0.02 + 0.01 + 0.18 = 0.21, which fits exactly.
      var requiredWidth = rightMarginPageMargin + totalHorizontalPageMargin + totalLabelWidth;

      // Using round to ensure accuracity.
      var labelFits = Math.Round(requiredWidth, 4) <= Math.Round(pageWidth.ValueInMeters, 4);
      return labelFits;
    }

    /// <summary>
    /// Check if all labels fit vertically on the page.
    /// </summary>
    /// <param name="pageHeight">The page height.</param>
    /// <param name="labelHeight">The label height.</param>
    /// <param name="numberOfRows">The number of rows.</param>
    /// <param name="pageMarginTop">The top margin of page.</param>
    /// <param name="pageMarginVertical">The vertical margin between rows.</param>
    /// <returns>True if all labels fit vertically on the page.</returns>
    [Pure]
    public static bool LabelsFitVerticallyOnPage(Length pageHeight, Length labelHeight, int numberOfRows, Length pageMarginTop, Length pageMarginVertical)
    {
      Contract.Requires(pageHeight != null, "pageHeight is null.");
      Contract.Requires(labelHeight != null, "labelHeight is null.");
      Contract.Requires(ValueIsGreaterThanZero(numberOfRows));
      Contract.Requires(pageMarginVertical != null, "pageMarginVertical is null.");
      Contract.Requires(pageMarginTop != null, "pageMarginTop is null.");

      // The top margin is counted twice because it is also used as the bottom outer margin.
      var bottomMarginPageMargin = pageMarginTop.ValueInMeters * 2;
      var totalVerticalPageMargin = (numberOfRows - 1) * pageMarginVertical.ValueInMeters;
      var totalLabelHeigth = numberOfRows * labelHeight.ValueInMeters;

      // Example: 2 rows of 0.1 m with a 0.01 m gap and a 0.02 m top margin need 0.04 + 0.01 + 0.2
      // = 0.25 m of page height.
      var requiredHeight = bottomMarginPageMargin + totalVerticalPageMargin + totalLabelHeigth;

      // Using round to ensure accuracity.
      var labelFits = Math.Round(requiredHeight, 4) <= Math.Round(pageHeight.ValueInMeters, 4);
      return labelFits;
    }

    /// <summary>
    /// Check if a value is bigger than or equal to zero.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <returns>True if OK.</returns>
    [Pure]
    public static bool ValueIsEqualToOrGreaterThanZero(double value)
    {
      // Zero passes, so margins and padding may be absent.
      return value >= 0;
    }

    /// <summary>
    /// Check if a value is bigger than or equal to zero.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <returns>True if OK.</returns>
    [Pure]
    public static bool ValueIsEqualToOrGreaterThanZero(Length value)
    {
      Contract.Requires(value != null, "value is null.");

      var result = ValueIsEqualToOrGreaterThanZero(value.ValueInMeters);
      return result;
    }

    /// <summary>
    /// Check if a value is bigger than zero.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <returns>True if OK.</returns>
    [Pure]
    public static bool ValueIsGreaterThanZero(double value)
    {
      // Zero fails, so sizes and counts must be strictly positive.
      return value > 0;
    }

    /// <summary>
    /// Check if a value is bigger than zero.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <returns>True if OK.</returns>
    [Pure]
    public static bool ValueIsGreaterThanZero(Length value)
    {
      Contract.Requires(value != null, "value is null.");

      var result = ValueIsGreaterThanZero(value.ValueInMeters);
      return result;
    }

    /// <summary>
    /// Throws an <see cref="ArgumentException"/> with the given message when the condition is
    /// false.
    /// </summary>
    private static void Requires(bool condition, string message)
    {
      if (!condition)
      {
        throw new ArgumentException(message);
      }
    }

    /// <summary>
    /// Check if a value is not null or empty.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <returns>True if OK.</returns>
    [Pure]
    public static bool ValueIsNotOrNullEmpty(string value)
    {
      return !string.IsNullOrEmpty(value);
    }

    /// <summary>
    /// Check if labelPaddingTop + labelPaddingBottom are smaller than labelHeight.
    /// </summary>
    /// <param name="labelHeight">The label height.</param>
    /// <param name="labelPaddingTop">The label padding top.</param>
    /// <param name="labelPaddingBottom">The label padding bottom.</param>
    /// <returns>True if padding is OK.</returns>
    [Pure]
    public static bool VerticalPaddingInLabelDoNotExceedLabelHeight(Length labelHeight, Length labelPaddingTop, Length labelPaddingBottom)
    {
      Contract.Requires(labelHeight != null, "labelHeight is null.");
      Contract.Requires(labelPaddingTop != null, "labelPaddingTop is null.");
      Contract.Requires(labelPaddingBottom != null, "labelPaddingBottom is null.");

      var sumOfPadding = labelPaddingTop.ValueInMeters + labelPaddingBottom.ValueInMeters;

      // Using round to ensure accuracity.
      var labelFits = Math.Round(sumOfPadding, 4) <= Math.Round(labelHeight.ValueInMeters, 4);
      return labelFits;
    }

    /// <summary>
    /// Check if this <see cref="PrintPageConfiguration"/> fits within the page margins of a printer.
    /// </summary>
    /// <param name="printerMarginHorizontal">The printer horizontal margin.</param>
    /// <param name="printerMarginVertical">The printer vertical margin.</param>
    /// <returns>True if this <see cref="PrintPageConfiguration"/> fits within the printer margins.</returns>
    [Pure]
    public bool FitsOnPageImageableArea(Length printerMarginHorizontal, Length printerMarginVertical)
    {
      Contract.Requires(printerMarginHorizontal.ValueInMeters >= 0);
      Contract.Requires(printerMarginVertical.ValueInMeters >= 0);

      // The printer's unprintable edge must be covered on each side by the page margin plus the
      // label padding on that side. The left page margin is reused for the right side.
      if (printerMarginHorizontal.ValueInMeters > (this.PageMarginLeft.ValueInMeters + this.LabelPaddingLeft.ValueInMeters))
      {
        return false;
      }

      if (printerMarginHorizontal.ValueInMeters > (this.PageMarginLeft.ValueInMeters + this.LabelPaddingRight.ValueInMeters))
      {
        return false;
      }

      // The top page margin is reused for the bottom side, as in the horizontal checks.
      if (printerMarginVertical.ValueInMeters > (this.PageMarginTop.ValueInMeters + this.LabelPaddingTop.ValueInMeters))
      {
        return false;
      }

      if (printerMarginVertical.ValueInMeters > (this.PageMarginTop.ValueInMeters + this.LabelPaddingBottom.ValueInMeters))
      {
        return false;
      }

      return true;
    }

    /// <summary>
    /// Try to return a copy of this <see cref="PrintPageConfiguration"/> with adjusted values to fit the
    /// page margins of a printer.
    /// </summary>
    /// <param name="printerMarginHorizontal">The printer horizontal margin.</param>
    /// <param name="printerMarginVertical">The printer vertical margin.</param>
    /// <returns>A copy of this <see cref="PrintPageConfiguration"/> adjusted to fit the printer margins.</returns>
    [Pure]
    public PrintPageConfiguration TryToAdjustToPageImageableArea(Length printerMarginHorizontal, Length printerMarginVertical)
    {
      Contract.Requires(printerMarginHorizontal.ValueInMeters >= 0);
      Contract.Requires(printerMarginVertical.ValueInMeters >= 0);

      // When the configuration already fits, the same instance is returned and not a copy.
      if (this.FitsOnPageImageableArea(printerMarginHorizontal, printerMarginVertical))
      {
        return this;
      }

      // Each label padding becomes the larger of its own value and the part of the printer margin
      // that the page margin does not cover, so a side that already fits keeps its padding.
      var diffInHorizontal = Math.Max(this.LabelPaddingLeft.ValueInMeters, printerMarginHorizontal.ValueInMeters - this.PageMarginLeft.ValueInMeters);
      var diffInVertical = Math.Max(this.LabelPaddingTop.ValueInMeters, printerMarginVertical.ValueInMeters - this.PageMarginTop.ValueInMeters);

      var newPageMarginHorizontal = Math.Max(this.LabelPaddingRight.ValueInMeters, printerMarginHorizontal.ValueInMeters - this.PageMarginLeft.ValueInMeters);
      var newPageMarginVertical = Math.Max(this.LabelPaddingBottom.ValueInMeters, printerMarginVertical.ValueInMeters - this.PageMarginTop.ValueInMeters);
      try
      {
        // The constructor runs every validation again, so the adjusted values must still pass all
        // the fit and padding checks.
        PrintPageConfiguration adjustedPrintPageConfiguration = new PrintPageConfiguration(
                       this.Id,
                       this.OrderURL,
                       this.Name,
                       this.PageWidth,
                       this.PageHeight,
                       this.LabelWidth,
                       this.LabelHeight,
                       this.NumberOfColumns,
                       this.NumberOfRows,
                       new Length(diffInHorizontal),
                       new Length(diffInVertical),
                       new Length(newPageMarginHorizontal),
                       new Length(newPageMarginVertical),
                       this.PageMarginLeft,
                       this.PageMarginTop,
                       this.PageMarginHorizontal,
                       this.PageMarginVertical);

        return adjustedPrintPageConfiguration;
      }
      catch
      {
        // Any failure during construction returns the unchanged instance. Callers can tell whether
        // the adjustment worked by calling FitsOnPageImageableArea on the result.
        return this;
      }
    }

    /// <summary>
    /// Check if labelPaddingLeft + labelPaddingRight are smaller than labelWidth.
    /// </summary>
    /// <returns>True if padding is OK.</returns>
    [Pure]
    private bool HorizontalPaddingInLabelDoNotExceedLabelWidth()
    {
      return HorizontalPaddingInLabelDoNotExceedLabelWidth(this.LabelWidth, this.LabelPaddingLeft, this.LabelPaddingRight);
    }

    /// <summary>
    /// Check if all labels fit horizontally on the page.
    /// </summary>
    /// <returns>True if all labels fit horizontally on the page.</returns>
    [Pure]
    private bool LabelsFitHorizontallyOnPage()
    {
      return LabelsFitHorizontallyOnPage(
        this.PageWidth,
        this.LabelWidth,
        this.NumberOfColumns,
        this.PageMarginLeft,
        this.PageMarginHorizontal);
    }

    /// <summary>
    /// Check if all labels fit vertically on the page.
    /// </summary>
    /// <returns>True if all labels fit vertically on the page.</returns>
    [Pure]
    private bool LabelsFitVerticallyOnPage()
    {
      return LabelsFitVerticallyOnPage(
        this.PageHeight,
        this.LabelHeight,
        this.NumberOfRows,
        this.PageMarginTop,
        this.PageMarginVertical);
    }

    /// <summary>
    /// Check if labelPaddingTop + labelPaddingBottom are smaller than labelHeight.
    /// </summary>
    /// <returns>True if padding is OK.</returns>
    [Pure]
    private bool VerticalPaddingInLabelDoNotExceedLabelHeight()
    {
      return VerticalPaddingInLabelDoNotExceedLabelHeight(this.LabelHeight, this.LabelPaddingTop, this.LabelPaddingBottom);
    }
  }
}
