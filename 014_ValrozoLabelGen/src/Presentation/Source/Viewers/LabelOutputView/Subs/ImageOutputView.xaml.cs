namespace Valrozo.LabelGen.Presentation
{
    using System;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for ImageOutputView.
    /// </summary>
    public partial class ImageOutputView : UserControl
    {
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
