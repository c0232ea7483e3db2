// Stand-in for DevExpress WPF's GridColumn, GridCellData and FixedStyle (a commercial library, not
// served), written from their callers: a DataGrid column showing and editing one field of the rows.
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Threading;

namespace DevExpress.Xpf.Grid
{
    /// <summary>
    /// Where a column is pinned.
    /// </summary>
    public enum FixedStyle
    {
        None,
        Left
    }

    /// <summary>
    /// A column of a <see cref="GridControl"/>: shows the row field named <see cref="FieldName"/>
    /// and edits it in a text box or in the template <see cref="EditorTemplateSelector"/> picks.
    /// </summary>
    [RuntimeNameProperty("Name")]
    public class GridColumn : DataGridColumn
    {
        public static readonly DependencyProperty VisibleProperty =
            DependencyProperty.Register("Visible", typeof(bool), typeof(GridColumn),
                new PropertyMetadata(true, (d, e) => ((GridColumn)d).Visibility = (bool)e.NewValue ? Visibility.Visible : Visibility.Collapsed));

        public static readonly DependencyProperty FixedProperty =
            DependencyProperty.Register("Fixed", typeof(FixedStyle), typeof(GridColumn), new PropertyMetadata(FixedStyle.None));

        public string Name { get; set; }

        public string FieldName { get; set; }

        public bool Visible
        {
            get { return (bool)this.GetValue(VisibleProperty); }
            set { this.SetValue(VisibleProperty, value); }
        }

        public FixedStyle Fixed
        {
            get { return (FixedStyle)this.GetValue(FixedProperty); }
            set { this.SetValue(FixedProperty, value); }
        }

        /// <summary>
        /// Picks the editing template for a cell; it gets the cell as a <see cref="GridCellData"/>.
        /// </summary>
        public DataTemplateSelector EditorTemplateSelector { get; set; }

        protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
        {
            var textBlock = new TextBlock { TextWrapping = TextWrapping.Wrap };
            textBlock.SetBinding(TextBlock.TextProperty, new Binding(this.FieldName) { Mode = BindingMode.OneWay });
            return textBlock;
        }

        protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
        {
            if (this.EditorTemplateSelector != null)
            {
                return new ContentPresenter { Content = new GridCellData(this, dataItem), ContentTemplateSelector = this.EditorTemplateSelector };
            }

            var textBox = new TextBox();
            textBox.SetBinding(TextBox.TextProperty, new Binding(this.FieldName) { UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });
            return textBox;
        }

        /// <summary>
        /// Puts the keyboard focus into the editor (a template's editor once it is built).
        /// </summary>
        protected override object PrepareCellForEdit(FrameworkElement editingElement, RoutedEventArgs editingEventArgs)
        {
            if (!editingElement.Focus())
            {
                editingElement.Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(() => editingElement.MoveFocus(new TraversalRequest(FocusNavigationDirection.First))));
            }

            return null;
        }
    }

    /// <summary>
    /// A cell: its row object (<see cref="Data"/>) and the value of the column's field in it.
    /// </summary>
    public class GridCellData
    {
        private readonly GridColumn column;

        public GridCellData(GridColumn column, object data)
        {
            this.column = column;
            this.Data = data;
        }

        public object Data { get; private set; }

        /// <summary>
        /// The column's field of the row; writing stores it in the row.
        /// </summary>
        public object Value
        {
            get { return this.Property.GetValue(this.Data); }
            set { this.Property.SetValue(this.Data, value); }
        }

        private PropertyDescriptor Property
        {
            get { return TypeDescriptor.GetProperties(this.Data)[this.column.FieldName]; }
        }
    }
}
