using System;
using System.Windows.Controls;

namespace Valrozo.LabelGen.Presentation
{
    /// <summary>
    /// Editor of the product identifiers of a CLP label: substance or mixture, names and numbers.
    /// </summary>
    public partial class ProductIdentifiersEditor : UserControl
    {
        /// <summary>
        /// The view model is injected and used directly as the binding source.
        /// </summary>
        public ProductIdentifiersEditor(ProductIdentifiersEditorViewModel viewModel)
        {
            if (viewModel == null)
            {
                throw new ArgumentNullException("viewModel", "viewModel is null.");
            }

            InitializeComponent();
            this.DataContext = viewModel;
        }
    }
}
