/*
 * Splits a label count over pages of a fixed grid when printing may begin part-way into the first
 * page. A start other than column 1, row 1 creates a leftover page, whose capacity is the rest of
 * the start row plus every row below it. Labels beyond that fill whole pages, and the remainder
 * goes on one incomplete page. Divide computes each figure separately from the same inputs and
 * passes them to PaginatorResult.
 */
#region

using System;
using System.Diagnostics.Contracts;

#endregion

namespace Valrozo.LabelGen.Presentation.Printing
{
    public class Paginator
    {
        private readonly int columns;
        private readonly int rows;


        public Paginator(int columns, int rows)
        {
            Contract.Requires(columns > 0, "columns > 0");
            Contract.Requires(rows > 0, "rows > 0");

            this.columns = columns;
            this.rows = rows;
        }


        public PaginatorResult Divide(int startAtColumn, int startAtRow, int quantity)
        {
            Contract.Requires(startAtRow >= 1);
            Contract.Requires(startAtColumn >= 1);
            Contract.Requires(quantity >= 1);

            // With both limits inside the grid, the leftover-row and first-row capacities below
            // cannot go negative.
            if (startAtColumn > columns) throw new InvalidOperationException("startAtColumn exceeds number of columns on page");
            if (startAtRow > rows) throw new InvalidOperationException("startAtRow exceeds number of rows on page");

            var result = new PaginatorResult(CalculateFullPageCapacity(columns, rows),
                CalculateFullPagesCount(columns, rows, startAtColumn, startAtRow, quantity),
                CalculateIncompletePageLabelCount(columns, rows, startAtColumn, startAtRow, quantity),
                CalculateLeftoverPageLabelCount(columns, rows, startAtColumn, startAtRow, quantity));

            return result;
        }

        private static int CalculateFullPageCapacity(int columns, int rows)
        {
            return columns*rows;
        }

        private static int CalculateLeftOverPageCapacity(int columns, int rows, int startAtColumn, int startAtRow)
        {
            if (!HasLeftOverPage(startAtColumn, startAtRow)) return default(int);

            // For example, with 3 columns, 4 rows and a start at column 2, row 3, the start row is
            // partial, so only row 4 counts as a full row: 1×3 = 3 cells.
            var fullRows = CalculateLeftOverPageFullRowCount(rows, startAtColumn, startAtRow)
                           *columns;

            // Adding the partial first row, 3 − 2 + 1 = 2 cells, gives a leftover capacity of 5.
            // Starting in column 1 makes the start row a full row already counted, so no extra
            // term is added.
            return startAtColumn == 1
                       ? fullRows
                       : CalculateLeftOverPageFirstRowCapacity(columns, startAtColumn, startAtRow) + fullRows;
        }

        private static int CalculateLeftOverPageFullRowCount(int rows, int startAtColumn, int startAtRow)
        {
            if (!HasLeftOverPage(startAtColumn, startAtRow)) return default(int);

            return startAtColumn == 1 ? rows - startAtRow + 1 : rows - startAtRow;
        }

        private static int CalculateFullPagesCount(int columns, int rows, int startAtColumn, int startAtRow, int quantity)
        {
            // For example, (20 − 5) / 12 = 1 full page. When the job fits on the leftover page,
            // the difference is negative but smaller than one page, so integer division truncates
            // it to 0.
            return (quantity - CalculateLeftOverPageCapacity(columns, rows, startAtColumn, startAtRow))
                   /CalculateFullPageCapacity(columns, rows);
        }

        private static int CalculateIncompletePageLabelCount(int columns, int rows, int startAtColumn, int startAtRow,
            int quantity)
        {
            var jobFitsOnLeftoverPage = quantity <= CalculateLeftOverPageCapacity(columns, rows, startAtColumn, startAtRow);
            if (jobFitsOnLeftoverPage) return default(int);

            // Takes the labels left after the full pages, for example 15 % 12 = 3; an exact
            // multiple gives 0 and so no incomplete page. Without a leftover page, a job smaller
            // than one page lands here entirely: 7 labels on a 12-cell page give 7.
            return (quantity - CalculateLeftOverPageCapacity(columns, rows, startAtColumn, startAtRow))
                   %
                   CalculateFullPageCapacity(columns, rows);
        }

        private static int CalculateLeftOverPageFirstRowCapacity(int columns, int startAtColumn, int startAtRow)
        {
            if (!HasLeftOverPage(startAtColumn, startAtRow)) return default(int);

            return columns - startAtColumn + 1;
        }

        private static int CalculateLeftoverPageLabelCount(int columns, int rows, int startAtColumn, int startAtRow,
            int quantity)
        {
            if (!HasLeftOverPage(startAtColumn, startAtRow)) return default(int);

            var jobFitsOnLeftoverPage = quantity <= CalculateLeftOverPageCapacity(columns, rows, startAtColumn, startAtRow);

            // The leftover page holds the whole job when it fits; otherwise it is filled to
            // capacity.
            return !jobFitsOnLeftoverPage
                       ? CalculateLeftOverPageCapacity(columns, rows, startAtColumn, startAtRow)
                       : quantity;
        }

        private static bool HasLeftOverPage(int startAtColumn, int startAtRow)
        {
            return startAtColumn > 1 || startAtRow > 1;
        }
    }
}
