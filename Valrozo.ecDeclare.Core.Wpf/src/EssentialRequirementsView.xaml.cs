using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Valrozo.ecDeclare.Infrastructure.UI;
using Valrozo.ecDeclare.Model;

namespace Valrozo.ecDeclare.Core.Wpf
{
    /// <summary>
    ///     The EssentialRequirementsView is an UserControl
    /// </summary>
    public partial class EssentialRequirementsView : UserControl
    {
        /// <summary>
        ///     Constructor with an EssentialRequirementsViewModel
        /// </summary>
        /// <param name="viewModel">The DataContext</param>
        public EssentialRequirementsView(EssentialRequirementsViewModel viewModel)
        {
            if (viewModel == null)
            {
                throw new ArgumentNullException("viewModel", "viewModel is null.");
            }

            this.InitializeComponent();
            this.DataContext = viewModel;
        }

        /// <summary>
        ///     Handles the click event for the essential requirement panel.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="MouseEventArgs" /> instance containing the event data.</param>
        private void EssentialRequirementClick(object sender, MouseEventArgs e)
        {
            // Clicking a requirement panel toggles Fulfilled on the requirement bound to it;
            // senders that are not FrameworkElements or have another DataContext are ignored.
            FrameworkElement clickedElement = sender as FrameworkElement;

            if (clickedElement != null)
            {
                EssentialRequirement essentialRequirement =
                    clickedElement.DataContext as EssentialRequirement;

                if (essentialRequirement != null)
                {
                    essentialRequirement.Fulfilled = !essentialRequirement.Fulfilled;
                }
            }
        }
    }
}
