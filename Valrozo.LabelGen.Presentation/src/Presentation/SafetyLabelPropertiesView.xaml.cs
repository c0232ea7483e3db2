using System;
using System.Windows.Controls;

namespace Valrozo.LabelGen.Presentation
{
    /// <summary>
    /// Editor of the properties of a safety label: primary language, leading standard and reorder information.
    /// </summary>
    public partial class SafetyLabelPropertiesView : UserControl
    {
        /// <summary>
        /// The view model is injected and used directly as the binding source.
        /// </summary>
        public SafetyLabelPropertiesView(SafetyLabelPropertiesViewModel viewModel)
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
