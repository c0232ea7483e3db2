/*
 * A modal window for editing a print template. Its view model closes it through
 * FinishEditingEvent, which supplies the dialog result.
 */
namespace Valrozo.LabelGen.Presentation
{
    using System;
    using System.Windows;

    public partial class PrintTemplateEditor : Window
    {
        public PrintTemplateEditor(PrintTemplateEditorModel viewModel)
        {
            if (viewModel == null)
            {
                throw new ArgumentNullException("viewModel", "viewModel is null.");
            }

            // The main window becomes the owner, so Application.Current and its MainWindow must
            // already exist.
            Owner = Application.Current.MainWindow;
            InitializeComponent();
            viewModel.FinishEditingEvent += ViewModel_FinishEditingEvent;
            DataContext = viewModel;
        }

        void ViewModel_FinishEditingEvent(object sender, FinishEditingEventArgs e)
        {
            // DialogResult can only be set after Window is created
            DialogResult = e.Result;
            // A null Result leaves DialogResult unset before the window closes.
            Close();
        }
    }
}
