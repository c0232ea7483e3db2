// Stand-in for DevExpress WPF's TableView (a commercial library, not served), written from its
// callers: the WPF DataGrid that shows a GridControl's rows and reports the focused row.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DevExpress.Xpf.Grid
{
    /// <summary>
    /// The table that shows the rows of <see cref="Grid"/>, one per line, one cell per column.
    /// </summary>
    public class TableView : DataGrid
    {
        public TableView()
        {
            this.SelectionMode = DataGridSelectionMode.Single;
            this.AutoGenerateColumns = false;
            this.CanUserAddRows = false;
            this.CanUserDeleteRows = false;
            this.HeadersVisibility = DataGridHeadersVisibility.Column;
        }

        /// <summary>
        /// Raised when another row (or none) becomes the focused row.
        /// </summary>
        public event EventHandler<FocusedRowChangedEventArgs> FocusedRowChanged;

        /// <summary>
        /// The grid this view shows.
        /// </summary>
        public GridControl Grid { get; internal set; }

        /// <summary>
        /// Tells what part of the view an element (for example a mouse event's source) belongs to.
        /// </summary>
        public TableViewHitInfo CalcHitInfo(DependencyObject d)
        {
            while (d != null && d != this)
            {
                if (d is DataGridRow)
                {
                    return new TableViewHitInfo(true);
                }

                d = d is Visual ? VisualTreeHelper.GetParent(d) : LogicalTreeHelper.GetParent(d);
            }

            return new TableViewHitInfo(false);
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);

            var handler = this.FocusedRowChanged;
            if (handler != null)
            {
                handler(this, new FocusedRowChangedEventArgs(new RowData(new RowHandle(this.SelectedIndex))));
            }
        }
    }

    /// <summary>
    /// Where a hit landed in a <see cref="TableView"/>.
    /// </summary>
    public class TableViewHitInfo
    {
        internal TableViewHitInfo(bool inRow)
        {
            this.InRow = inRow;
        }

        /// <summary>
        /// True when the hit is on a data row (not a header or empty space).
        /// </summary>
        public bool InRow { get; private set; }
    }

    /// <summary>
    /// A row's position in its view; -1 for no row.
    /// </summary>
    public class RowHandle
    {
        public RowHandle(int value)
        {
            this.Value = value;
        }

        public int Value { get; private set; }
    }

    /// <summary>
    /// A row of a view: its handle.
    /// </summary>
    public class RowData
    {
        public RowData(RowHandle rowHandle)
        {
            this.RowHandle = rowHandle;
        }

        public RowHandle RowHandle { get; private set; }
    }

    public class FocusedRowChangedEventArgs : EventArgs
    {
        public FocusedRowChangedEventArgs(RowData rowData)
        {
            this.RowData = rowData;
        }

        /// <summary>
        /// The newly focused row (its handle is -1 when none is focused).
        /// </summary>
        public RowData RowData { get; private set; }
    }
}
