#pragma warning disable 1591

namespace Valrozo.LabelGen.Presentation 
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Ink;
    using System.Windows.Input;
    using System.Windows.Markup;
    using System.Windows.Media.Animation;
    using System.Windows.Media.Effects;
    using System.Windows.Threading;
    using LabelGen.Infrastructure.UI;

    /// <summary>
    /// Interaction logic for LabelLayoutSelectionView.
    /// </summary>
    [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
    public class LabelLayoutSelectionView : UserControl, IMainWorkflowView, IComponentConnector
    {
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.ListBox guiLayoutItems;
        private bool _contentLoaded;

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
            (ViewModel as LabelLayoutSelectionViewModel).ForwardCommand.Execute(LabelGen.Infrastructure.UI.EmptyCommandParameter.Empty);
        }

        /// <summary>
        /// InitializeComponent
        /// </summary>
        [DebuggerNonUserCode()]
        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/Valrozo.LabelGen.Presentation;component/source/viewers/labellayo" +
                    "utselectionview/labellayoutselectionview.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\..\Source\Viewers\LabelLayoutSelectionView\LabelLayoutSelectionView.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);
            
            #line default
            #line hidden
        }

        [DebuggerNonUserCode()]
        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        [SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        [SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            this.guiLayoutItems = ((System.Windows.Controls.ListBox)(target));
            this.guiLayoutItems.MouseDoubleClick += new MouseButtonEventHandler(this.LayoutItem_MouseDoubleClick);
            return;
            }
            this._contentLoaded = true;
        }
    }
}
