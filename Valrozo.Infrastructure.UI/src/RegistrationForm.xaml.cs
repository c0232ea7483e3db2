using System;
using System.Windows;

namespace Valrozo.Infrastructure.UI
{
    /// <summary>
    /// Modal view for <see cref="RegistrationFormModel"/>. ShowDialog gives true when a licence
    /// has been registered.
    /// </summary>
    public partial class RegistrationForm : Window
    {
        public RegistrationForm(RegistrationFormModel viewModel)
        {
            if (viewModel == null)
            {
                throw new ArgumentNullException("viewModel", "viewModel is null.");
            }

            InitializeComponent();
            DataContext = viewModel;
            viewModel.CloseDialogRequest += OnCloseRequest;
            // The model outlives this window, so the window stops listening once it is closed.
            Closed += (sender, e) => viewModel.CloseDialogRequest -= OnCloseRequest;
        }

        /// <summary>
        /// Setting DialogResult closes the window and becomes the result of ShowDialog.
        /// </summary>
        private void OnCloseRequest(object sender, EventArgs e)
        {
            DialogResult = ((RegistrationFormModel)DataContext).HasRegistered;
        }
    }
}
