#pragma warning disable 1591

namespace Valrozo.LabelGen.Presentation {
    using System;
    using System.CodeDom.Compiler;
    using System.Diagnostics.Contracts;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Ink;
    using System.Windows.Markup;
    using System.Windows.Media.Animation;

    
    /// <summary>
    /// Interaction logic for LabelOutputView.
    /// </summary>
    [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
    public partial class LabelOutputView : UserControl, IMainWorkflowView, IComponentConnector {
        
        /// <summary>
        /// Initializes a new instance of the <see cref="LabelOutputView"/> class.
        /// </summary>
        public LabelOutputView(LabelOutputViewModel viewmodel) {
            Contract.Requires(viewmodel != null, "viewmodel is null.");
            {
                this.InitializeComponent();
                
                this.DataContext = viewmodel;
            }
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
