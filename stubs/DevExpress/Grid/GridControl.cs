// Stand-in for DevExpress WPF's GridControl (a commercial library, not served), written from its
// callers: shows its ItemsSource through its View (a TableView, a WPF DataGrid) in its Columns.
using System.Collections;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace DevExpress.Xpf.Grid
{
    /// <summary>
    /// A data grid: rows from <see cref="ItemsSource"/>, columns from <see cref="Columns"/>, shown
    /// and edited by <see cref="View"/>.
    /// </summary>
    public class GridControl : ContentControl
    {
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(GridControl));

        public static readonly DependencyProperty ViewProperty =
            DependencyProperty.Register("View", typeof(TableView), typeof(GridControl),
                new PropertyMetadata(null, (d, e) => ((GridControl)d).AttachView()));

        private readonly ObservableCollection<GridColumn> columns = new ObservableCollection<GridColumn>();

        public GridControl()
        {
            this.Columns.CollectionChanged += (s, e) => this.AttachColumns();
        }

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)this.GetValue(ItemsSourceProperty); }
            set { this.SetValue(ItemsSourceProperty, value); }
        }

        public ObservableCollection<GridColumn> Columns
        {
            get { return this.columns; }
        }

        public TableView View
        {
            get { return (TableView)this.GetValue(ViewProperty); }
            set { this.SetValue(ViewProperty, value); }
        }

        /// <summary>
        /// Returns the row shown at the given handle (its position in the view), or null.
        /// </summary>
        public object GetRow(int rowHandle)
        {
            var items = this.View.Items;
            return rowHandle >= 0 && rowHandle < items.Count ? items[rowHandle] : null;
        }

        private void AttachView()
        {
            this.Content = this.View;
            this.View.Grid = this;
            this.View.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("ItemsSource") { Source = this });
            this.AttachColumns();
        }

        /// <summary>
        /// Gives the view the columns, the left-fixed ones (which come first) frozen.
        /// </summary>
        private void AttachColumns()
        {
            if (this.View == null)
            {
                return;
            }

            this.View.Columns.Clear();
            foreach (var column in this.Columns)
            {
                this.View.Columns.Add(column);
            }

            this.View.FrozenColumnCount = this.Columns.Count(c => c.Fixed == FixedStyle.Left);
        }
    }
}
