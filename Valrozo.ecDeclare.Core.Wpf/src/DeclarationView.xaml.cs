/*
 * Hosts the declaration form with a DeclarationViewModel as its DataContext and forwards mouse
 * releases on the signature image and the logo border to the matching view-model commands.
 */
using System;
using System.Windows.Controls;
using System.Windows.Input;
using Valrozo.Infrastructure;


namespace Valrozo.ecDeclare.Core.Wpf
{
    /// <summary>
    ///     The DeclarationView is an UserControl
    /// </summary>
    public partial class DeclarationView : UserControl
    {
        /// <summary>
        ///     Constructor with an view model.
        /// </summary>
        /// <param name="viewModel">The DataContext</param>
        public DeclarationView(DeclarationViewModel viewModel)
        {
            if (viewModel == null)
            {
                throw new ArgumentNullException("viewModel", "viewModel is null.");
            }

            this.InitializeComponent();
            this.DataContext = viewModel;
        }

        private void Image_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // The DataContext is read back on each click, so if it is replaced later, the new
            // object runs the command.
            DeclarationViewModel viewModel = this.DataContext as DeclarationViewModel;
            // EmptyCommandParameter.Empty is passed because the command takes a typed parameter
            // but needs no data from the click.
            viewModel.SelectSignatureImageCommand.Execute(EmptyCommandParameter.Empty);
        }

        private void Border_MouseUp(object sender, MouseButtonEventArgs e)
        {
            DeclarationViewModel viewModel = this.DataContext as DeclarationViewModel;
            viewModel.SelectBusinessLogoImageCommand.Execute(EmptyCommandParameter.Empty);
        }

    }
}
