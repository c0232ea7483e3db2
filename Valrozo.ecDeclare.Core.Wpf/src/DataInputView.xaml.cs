/*
 * Code-behind for a view that takes a non-null view model as its data context before its XAML
 * content is built.
 */
namespace Valrozo.ecDeclare.Core.Wpf {
    using System;

    public partial class DataInputView {
        public DataInputView(DataInputViewModel viewModel) {
            if (viewModel == null) {
                throw new ArgumentNullException("viewModel", "viewModel is null.");
            }

            DataContext = viewModel;

            InitializeComponent();
        }
    }
}
