/*
 * Builds the layout of one page for a given label count and start cell. CreateLayout checks the
 * request against the grid. CreateLabelAreas then walks the page's cells row by row, asking the
 * label area engine for each cell's bounds. Each cell is tagged Skip before the start cell, Print
 * from the start cell through the last printed cell, and Empty after it. The area engine is built
 * from this engine's own configuration.
 */
#region

using System;
using System.Diagnostics.Contracts;
using Valrozo.LabelGen.Model;

#endregion

namespace Valrozo.LabelGen.Presentation.Printing
{
    public class PageLayoutEngine
    {
        #region Fields

        static readonly DeviceIndependentPixelsMeasureUnitConvertor dipConverter;
        readonly LabelAreaLayoutEngine labelAreaLayoutEngine;
        readonly PrintPageConfiguration layoutSettings;

        #endregion

        static PageLayoutEngine()
        {
            dipConverter = new DeviceIndependentPixelsMeasureUnitConvertor();
        }

        #region Constructors

        public PageLayoutEngine(PrintPageConfiguration layoutSettings)
        {
            Contract.Requires(layoutSettings != null, "layoutSettings is null.");

            this.layoutSettings = layoutSettings;
            labelAreaLayoutEngine = new LabelAreaLayoutEngine(this.layoutSettings);
        }

        #endregion

        #region Methods

        public PageLayout GetLayout()
        {
            // Calls with no arguments bind to this overload rather than to the one with
            // all-optional parameters, so they get a full page starting at column 1, row 1.
            return CreateLayout(GetPageCapacity(layoutSettings), 1, 1);
        }

        public PageLayout GetLayout(int quantity = 1, int startAtColumn = 1, int startAtRow = 1)
        {
            Contract.Requires(quantity >= 1);
            Contract.Requires(startAtRow >= 1);
            Contract.Requires(startAtColumn >= 1);

            var layout = CreateLayout(quantity, startAtColumn, startAtRow);

            return layout;
        }

        #endregion

        #region Helpers

        static LabelArea[] CreateLabelAreas(PrintPageConfiguration pageConfiguration,
            LabelAreaLayoutEngine labelAreaLayoutEngine, int quantity, int startAtColumn, int startAtRow)
        {
            // The array has one slot per grid cell; the loop below fills one slot for each cell it
            // visits, up to the page's last cell.
            var labelAreas = new LabelArea[GetPageCapacity(pageConfiguration)];
            var pageStartPosition = new LabelPosition();
            var pageEndPosition = new LabelPosition(pageConfiguration.NumberOfColumns,
                pageConfiguration.NumberOfRows);
            var printingStartPosition = new LabelPosition(startAtColumn, startAtRow);
            // Walks quantity − 1 cells forward from the start cell. For example, on a 3×4 grid,
            // starting at column 2, row 3 with 5 labels ends at column 3, row 4.
            var printingEndPosition = GetPrintToPosition(printingStartPosition, pageEndPosition, quantity);

            // Starting at column 2, row 3 of a 3×4 grid, 6 labels would end at column 1, row 5,
            // past the page. CreateLayout's capacity check alone does not catch this, because 6 is
            // less than 12.
            if (printingEndPosition > pageEndPosition) throw new InvalidOperationException();

            var currentPosition = pageStartPosition;
            var areaType = GetLabelAreaType(currentPosition, printingStartPosition, printingEndPosition);

            for (var index = 0;;)
            {
                labelAreas[index] = labelAreaLayoutEngine.GetArea(currentPosition, areaType);
                index++;

                // The end check comes after the area is stored, so the last cell is filled too,
                // and before the increment, so the walk stops at the grid's last cell.
                if (currentPosition == pageEndPosition) break;
                currentPosition = IncrementPosition(currentPosition, pageEndPosition);
                areaType = GetLabelAreaType(currentPosition, printingStartPosition, printingEndPosition);
            }

            return labelAreas;
        }

        static LabelAreaType GetLabelAreaType(LabelPosition currentPosition, LabelPosition startPrintingPosition,
            LabelPosition endPrintingPosition)
        {
            if (currentPosition < startPrintingPosition) return LabelAreaType.Skip;
            if (currentPosition > endPrintingPosition) return LabelAreaType.Empty;

            return LabelAreaType.Print;
        }

        static int GetPageCapacity(PrintPageConfiguration pageConfiguration)
        {
            return pageConfiguration.NumberOfColumns*pageConfiguration.NumberOfRows;
        }

        static LabelPosition GetPrintToPosition(LabelPosition printingStartPosition, LabelPosition pageEndPosition,
            int quantity)
        {
            var lastPosition = printingStartPosition;

            // A quantity of 1 never enters the loop, so the end cell is the start cell.
            for (var count = 1; count < quantity; count++)
            {
                lastPosition = IncrementPosition(lastPosition, pageEndPosition);
            }

            return lastPosition;
        }

        static double GetValue(Length value)
        {
            return dipConverter.ConvertFromMetres(value.ValueInMeters);
        }

        static LabelPosition IncrementPosition(LabelPosition currentPosition, LabelPosition maxPosition)
        {
            // Positions advance along a row and wrap to column 1 of the next row after the last
            // column. The row is not bounded here, which lets the caller detect a walk past the
            // page.
            var resetColumn = currentPosition.Column == maxPosition.Column;

            var column = resetColumn ? 1 : currentPosition.Column + 1;
            var row = resetColumn ? currentPosition.Row + 1 : currentPosition.Row;

            return new LabelPosition(column, row);
        }

        PageLayout CreateLayout(int quantity, int startAtColumn, int startAtRow)
        {
            // A start cell outside the grid, or more labels than the page has cells, throws before
            // any area is built.
            if (startAtColumn > layoutSettings.NumberOfColumns)
                throw new InvalidOperationException("startAtColumn exceeds numberOfColumns on page");
            if (startAtRow > layoutSettings.NumberOfRows)
                throw new InvalidOperationException("startAtRow exceeds numberOfRows on page");
            if (quantity > GetPageCapacity(layoutSettings))
                throw new InvalidOperationException("quantity exceeds maximum capacity of page");

            return new PageLayout(GetValue(layoutSettings.PageWidth), GetValue(layoutSettings.PageHeight),
                CreateLabelAreas(layoutSettings, labelAreaLayoutEngine, quantity, startAtColumn, startAtRow));
        }

        #endregion
    }
}
