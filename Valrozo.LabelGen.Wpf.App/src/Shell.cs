/*
 * Main window that sends a close request through the project controller's exit command. The
 * container comes in through the constructor, and only after the window has loaded does the window
 * fetch the exit command and start handling Closing.
 */
#pragma warning disable 1591

namespace Valrozo.LabelGen.Wpf.App {
    using System;
    using System.Windows;
    using System.Windows.Media.Animation;
    using System.Windows.Controls;
    using Unity;
    using Unity.Injection;
    using Unity.Lifetime;
    using Unity.Resolution;
    using Microsoft.Practices.Prism.Commands;
    using Valrozo.Infrastructure;
    using Valrozo.LabelGen.Infrastructure.UI;
    using Valrozo.LabelGen.Presentation;

    /// <summary>
    /// Shell.xaml の相互作用ロジック
    /// </summary>
    public partial class Shell : Window {
        private IUnityContainer container;
        private DelegateCommand<EmptyCommandParameter> exitCommand;

        public Shell(IUnityContainer container) {
            if (container == null) {
                throw new ArgumentNullException("container", "container is null.");
            }
            this.InitializeComponent();
            this.container = container;
            this.Loaded += this.Shell_Loaded;
        }

        /// <summary>
        /// Before Loaded fires, exitCommand is null and Closing is not handled, so a close at that
        /// point goes through unchanged.
        /// </summary>
        private void Shell_Loaded(object sender, RoutedEventArgs e) {
            this.exitCommand = this.container.Resolve<IProjectController>().ExitCommand;
            this.Closing += Shell_Closing;
        }

        private void Shell_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
            // When the command can run, the close is cancelled and the command runs instead; when
            // it cannot run, the window closes normally.
            e.Cancel = this.exitCommand.CanExecute(EmptyCommandParameter.Empty);
            if (this.exitCommand.CanExecute(EmptyCommandParameter.Empty)) {
                    this.exitCommand.Execute(EmptyCommandParameter.Empty);
            }
        }
    }
}
