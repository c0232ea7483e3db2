namespace Valrozo.LabelGen.Presentation
{
    using System.Diagnostics.Contracts;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for LabelOutputView.
    /// </summary>
    public partial class LabelOutputView : UserControl, IMainWorkflowView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LabelOutputView"/> class.
        /// </summary>
        public LabelOutputView(LabelOutputViewModel viewmodel)
        {
            Contract.Requires(viewmodel != null, "viewmodel is null.");
            this.InitializeComponent();
            this.DataContext = viewmodel;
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
    }
}
