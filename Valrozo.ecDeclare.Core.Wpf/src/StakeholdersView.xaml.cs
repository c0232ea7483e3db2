using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Valrozo.ecDeclare.Core.Wpf
{
    /// <summary>
    ///     The StakeholdersView is an UserControl
    /// </summary>
    public partial class ManufacturerView : UserControl
    {
        /// <summary>
        ///     Constructor with an view model.
        /// </summary>
        /// <param name="viewModel">The DataContext</param>
        public ManufacturerView(StakeholdersViewModel viewModel)
        {
            if (viewModel == null)
            {
                throw new ArgumentNullException("viewModel", "viewModel is null.");
            }

            this.InitializeComponent();
            this.DataContext = viewModel;
        }

        /// <summary>
        ///     Handles the mouse down event for the Grid of a stakeholder item.
        /// </summary>
        /// <remarks>
        ///     Toggles the active state of the stakeholder after two mousedown events (to simulate double-click).
        /// </remarks>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="MouseButtonEventArgs" /> instance containing the event data.</param>
        private void StackPanel_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // The MouseDown ClickCount stands in for a double-click; single presses are ignored.
            if (e.ClickCount != 2)
            {
                return;
            }

            FrameworkElement source = sender as FrameworkElement ;

            if (source != null)
            {
                StakeholderViewModel viewModel = source.DataContext as StakeholderViewModel;

                // Types with CanChangeIsActive false, such as the manufacturer, cannot be toggled
                // here.
                if ((viewModel != null) && viewModel.CanChangeIsActive)
                {
                    viewModel.IsActive = !viewModel.IsActive;
                }
            }
        }
    }
}
