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
    public class LabelOutputView : UserControl, IMainWorkflowView, IComponentConnector {
        
        private bool _contentLoaded;
        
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
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/Valrozo.LabelGen.Presentation;component/source/viewers/labeloutputview/l" +
                    "abeloutputview.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\Source\Viewers\LabelOutputView\LabelOutputView.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);
            
            #line default
            #line hidden
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            this._contentLoaded = true;
        }
    }
}
