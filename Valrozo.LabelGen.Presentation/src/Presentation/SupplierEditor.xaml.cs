using System;
using System.Windows.Controls;
using Valrozo.LabelGen.Presentation.Source.Editors.Clp.ClpMessageEdit;

namespace Valrozo.LabelGen.Presentation
{
    /// <summary>
    /// Editor of the supplier information of a CLP label (name, address, phone number).
    /// </summary>
    public partial class SupplierEditor : UserControl
    {
        /// <summary>
        /// The view model is injected and used directly as the binding source.
        /// </summary>
        public SupplierEditor(SupplierEditorViewModel viewModel)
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
