using System;
using System.Windows;

namespace Valrozo.Infrastructure.UI
{
    /// <summary>
    /// Interaction logic for EvaluationForm.xaml
    /// </summary>
    public partial class EvaluationForm : Window
    {
        /// <summary>
        /// Modal view for EvaluationFormModel. It closes itself when the model raises
        /// CloseDialogRequest.
        /// </summary>
        public EvaluationForm(EvaluationFormModel viewModel)
        {
            if (viewModel == null)
            {
                throw new ArgumentNullException("viewModel", "viewModel is null.");
            }

            InitializeComponent();
            // Set before subscribing, because the close handler and ShowDialog read the model back
            // from DataContext.
            DataContext = viewModel;
            (DataContext as EvaluationFormModel).CloseDialogRequest += OnCloseRequest;
        }

        /// <summary>
        /// displays the evaluation for modal.
        /// </summary>
        /// <returns></returns>
        public new EvaluationFormResult ShowDialog()
        {
            // Blocks until the window closes. If the window's own close button is used,
            // RequiredAction keeps its default of ExitApplication.
            base.ShowDialog();
            return (DataContext as EvaluationFormModel).RequiredAction;
        }

        /// <summary>
        /// Called when the view model wants to close this form.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void OnCloseRequest(object sender, EventArgs e)
        {
            (DataContext as EvaluationFormModel).CloseDialogRequest -= OnCloseRequest;
            // Unsubscribed before closing so the model no longer holds a reference to this window.
            Close();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {

        }
    }
}
