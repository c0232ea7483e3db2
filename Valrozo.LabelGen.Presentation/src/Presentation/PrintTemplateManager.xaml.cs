/*
 * Code-behind for a dialog window: it takes a PrintTemplateManagerModel as its data context and
 * closes with that model's FinishEditingEvent result as the dialog result.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Valrozo.LabelGen.Presentation
{
    /// <summary>
    /// Interaction logic for PrintTemplateManager.xaml
    /// </summary>
    public partial class PrintTemplatemanager
    {
        public PrintTemplatemanager(PrintTemplateManagerModel viewModel)
        {
            if (viewModel == null)
                throw new ArgumentNullException("viewModel", "viewModel is null.");

            // The owner is the application's main window, set before the XAML is loaded.
            Owner = Application.Current.MainWindow;

            InitializeComponent();

            viewModel.FinishEditingEvent += Viewmodel_FinishEditingEvent;

            DataContext = viewModel;
        }

        private void Viewmodel_FinishEditingEvent(object sender, FinishEditingEventArgs e)
        {
            DialogResult = e.Result;
            Close();
        }
    }
}
