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
    public partial class ImageOutputView : UserControl, IComponentConnector {
        
        /// <summary>
        /// Initializes a new instance of the <see cref="ImageOutputView"/> class.
        /// </summary>
        public ImageOutputView(ImageOutputViewModel viewModel)
        {
            if (viewModel == null) { throw new ArgumentNullException("viewModel", "viewModel is null."); }

            this.InitializeComponent();
            DataContext = viewModel;
        }
    }
}
