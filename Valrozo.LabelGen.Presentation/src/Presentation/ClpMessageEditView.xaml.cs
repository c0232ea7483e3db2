using System;
using System.Windows.Controls;

namespace Valrozo.LabelGen.Presentation
{
    /// <summary>
    /// Editor of the CLP message: signal word, hazard and precautionary statements and supplemental information.
    /// </summary>
    public partial class ClpMessageEditView : UserControl
    {
        /// <summary>
        /// The view model is injected and used directly as the binding source.
        /// </summary>
        public ClpMessageEditView(ClpMessageEditViewModel viewModel)
        {
            if (viewModel == null)
            {
                throw new ArgumentNullException("viewModel", "viewModel is null.");
            }

            InitializeComponent();
            this.DataContext = viewModel;
            this.guiSignalWords.SelectionChanged += GuiSignalWords_SelectionChanged;
        }

        /// <summary>
        /// Only a chosen signal word is written back. The list is replaced for every edited part,
        /// and the empty selection that gives must not remove the part's signal word; the check
        /// box does that.
        /// </summary>
        private void GuiSignalWords_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (guiSignalWords.SelectedValue != null)
            {
                guiSignalWords.GetBindingExpression(ComboBox.SelectedValueProperty).UpdateSource();
            }
        }
    }
}
