namespace Valrozo.LabelGen.Presentation
{
    using System.Windows.Controls;
    using System.Windows.Input;
    using Valrozo.Infrastructure;

    /// <summary>
    /// Interaction logic for LabelLayoutSelectionView.
    /// </summary>
    public partial class LabelLayoutSelectionView : UserControl, IMainWorkflowView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LabelLayoutSelectionView"/> class.
        /// </summary>
        public LabelLayoutSelectionView(LabelLayoutSelectionViewModel viewModel)
        {
            this.InitializeComponent();

            this.DataContext = viewModel;
        }

        public MainWorkflowViewModelBase ViewModel
        {
            get
            {
                if (this.DataContext == null)
                {
                    return null;
                }

                return this.DataContext as MainWorkflowViewModelBase;
            }
        }

        private void LayoutItem_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            (ViewModel as LabelLayoutSelectionViewModel).ForwardCommand.Execute(EmptyCommandParameter.Empty);
        }
    }
}
