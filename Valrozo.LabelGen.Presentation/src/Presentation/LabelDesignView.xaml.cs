/*
 * Hosts the label design step of the main workflow and binds to the view model it is given.
 */
namespace Valrozo.LabelGen.Presentation
{
    using System;

    public partial class LabelDesignView : IMainWorkflowView
    {
        public LabelDesignView(LabelDesignViewModel viewModel)
        {
            if (viewModel == null)
            {
                throw new ArgumentNullException("viewModel", "viewModel is null.");
            }

            InitializeComponent();
            DataContext = viewModel;
        }

        public MainWorkflowViewModelBase ViewModel
        {
            // Returns null when the DataContext is not a MainWorkflowViewModelBase.
            get { return DataContext == null ? null : DataContext as MainWorkflowViewModelBase; }
        }
    }
}
