using System;
using System.Windows.Controls;

namespace Valrozo.LabelGen.Presentation
{
    /// <summary>
    /// Editor of a signal word part: the hazard severity level of the label's leading standard.
    /// </summary>
    public partial class HazardSeverityLevelEditView : UserControl
    {
        /// <summary>
        /// The view model is injected and used directly as the binding source.
        /// </summary>
        public HazardSeverityLevelEditView(HazardSeverityLevelEditViewModel viewModel)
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
