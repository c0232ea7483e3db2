using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Valrozo.ecDeclare.Core.Wpf
{
    /// <summary>
    /// Provides the export view.
    /// </summary>
    public partial class ExportView : UserControl
    {
        /// <summary>
        /// Declaration for the view model.
        /// </summary>
        private ExportViewModel viewmodel;


        //*** Konstruktor ***
        /// <summary>
        /// Initializes a new instance of the <see cref="ExportView"/> class.
        /// </summary>
        /// <param name="viewModel">The view model.</param>
        public ExportView(ExportViewModel viewModel)
        {
            this.InitializeComponent();
            this.viewmodel = viewModel;
            this.DataContext = viewModel;
        }

        /// <summary>
        /// when double clicked in the Translations list, then change current selection state
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event.</param>
        private void Translations_MouseDown(object sender, MouseButtonEventArgs e)
        {
            //den Event ignoréieren wa keen "Double-Click" ass.
            if (e.ClickCount != 2)
            {
                // Single clicks are ignored; only a double click toggles the selection.
                return;
            }

            FrameworkElement gridrow = sender as FrameworkElement;

            if (gridrow != null)
            {
                // Toggles the language row's Selected flag; rows bound to anything but a
                // LanguageViewModel are left unchanged.
                LanguageViewModel languageViewModel = gridrow.DataContext as LanguageViewModel;

                if (languageViewModel != null)
                {
                    languageViewModel.Selected = !languageViewModel.Selected;
                }
            }
        }
    }
}
