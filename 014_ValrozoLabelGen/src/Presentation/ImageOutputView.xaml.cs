#pragma warning disable 1591

namespace Valrozo.LabelGen.Presentation {
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;

    /// <summary>
    /// Interaction logic for ImageOutputView.
    /// </summary>
    [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
    public class ImageOutputView : UserControl, IComponentConnector {
        
        #line 608 "..\..\..\..\..\Source\Viewers\LabelOutputView\Subs\ImageOutputView.xaml"
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.CheckBox guiShowAdvancedOptionsCheckbox;
        
        #line default
        #line hidden
        private bool _contentLoaded;

        /// <summary>
        /// Initializes a new instance of the <see cref="ImageOutputView"/> class.
        /// </summary>
        public ImageOutputView(ImageOutputViewModel viewModel)
        {
            if (viewModel == null) { throw new ArgumentNullException("viewModel", "viewModel is null."); }

            this.InitializeComponent();
            DataContext = viewModel;
        }

        [DebuggerNonUserCode()]
        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/Valrozo.LabelGen.Presentation;component/source/viewers/labeloutputview/s" +
                    "ubs/imageoutputview.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\..\..\Source\Viewers\LabelOutputView\Subs\ImageOutputView.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);
            
            #line default
            #line hidden
        }
        
        [DebuggerNonUserCode()]
        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        [SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        [SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            this.guiShowAdvancedOptionsCheckbox = ((System.Windows.Controls.CheckBox)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}
