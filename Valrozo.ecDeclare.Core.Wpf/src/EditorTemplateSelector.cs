namespace Valrozo.ecDeclare.Core.Wpf
{
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using DevExpress.Xpf.Grid;

    /// <summary>
    /// Template selector for changing editors via <see cref="GridColumn.EditorTemplateSelector"/>.
    /// </summary>
    public class EditorTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// When overridden in a derived class, returns a <see cref="T:System.Windows.DataTemplate" /> based on custom logic.
        /// </summary>
        /// <param name="item">The data object for which to select the template.</param>
        /// <param name="container">The data-bound object.</param>
        /// <returns>Returns a <see cref="T:System.Windows.DataTemplate" /> or null.The default value is null.</returns>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // The item is assumed to be a grid cell; any other item throws an invalid cast.
            var cell = (GridCellData)item;
            var multilineProperty = TypeDescriptor.GetProperties(cell.Data)["IsMultiline"];

            // Rows whose data has no IsMultiline property keep the grid's default editor.
            if (multilineProperty == null)
            {
                return null;
            }

            var isMultilineVariable = TypeDescriptor.GetProperties(cell.Data)["IsMultiline"].GetValue(cell.Data) as bool?;
            if (isMultilineVariable.HasValue)
            {
                // Each template must be a resource reachable from the cell; FindResource throws if
                // it is missing.
                var templateName = isMultilineVariable.Value ? "MultilineEditor" : "SingleLineEditorEditor";
                return (DataTemplate)((FrameworkElement)container).FindResource(templateName);
            }

            return null;
        }
    }
}
