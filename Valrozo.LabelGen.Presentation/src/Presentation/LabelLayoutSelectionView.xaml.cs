#pragma warning disable 1591

namespace Valrozo.LabelGen.Presentation 
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Ink;
    using System.Windows.Input;
    using System.Windows.Markup;
    using System.Windows.Media.Animation;
    using System.Windows.Media.Effects;
    using System.Windows.Threading;
    using LabelGen.Infrastructure.UI;

    /// <summary>
    /// Interaction logic for LabelLayoutSelectionView.
    /// </summary>
    [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
    public partial class LabelLayoutSelectionView : UserControl, IMainWorkflowView, IComponentConnector
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LabelLayoutSelectionView"/> class.
        /// </summary>
        public LabelLayoutSelectionView(LabelLayoutSelectionViewModel viewModel)
        {
            this.InitializeComponent();

            this.DataContext = viewModel;
        }

        public MainWorkflowViewModelBase ViewModel
        {
            get
            {
                if (this.DataContext == null)
                {
                    return null;
                }

                return this.DataContext as MainWorkflowViewModelBase;
            }
        }

        private void LayoutItem_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            (ViewModel as LabelLayoutSelectionViewModel).ForwardCommand.Execute(Valrozo.Infrastructure.EmptyCommandParameter.Empty);
        }
    }
}
