using System;
using System.Windows.Controls;

namespace Valrozo.LabelGen.Presentation
{
    /// <summary>
    /// Editor of the CLP message: signal word, hazard and precautionary statements and supplemental information.
    /// </summary>
    public partial class ClpMessageEditView : UserControl
    {
        /// <summary>
        /// The view model is injected and used directly as the binding source.
        /// </summary>
        public ClpMessageEditView(ClpMessageEditViewModel viewModel)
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
