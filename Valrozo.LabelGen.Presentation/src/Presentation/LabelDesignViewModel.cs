/*
 * Sets up the label design step of the workflow. Going back leads to LabelLayoutSelectionView and
 * going forward leads to LabelOutputView. Leaving backwards first asks the user to confirm. If the
 * user agrees, the part editors are reset.
 */
namespace Valrozo.LabelGen.Presentation
{
    using System;

    using Valrozo.LabelGen.Infrastructure.UI;

    using Microsoft.Practices.Prism.Regions;
    using Valrozo.LabelGen.Presentation.Source.Viewers;
    using System.Windows;
    using System.Windows.Controls;

    public class LabelDesignViewModel : MainWorkflowViewModelBase
    {
        private IRegionManager regionManager;

        public LabelDesignViewModel(IRegionManager regionManager)
        {
            if (regionManager == null)
            {
                throw new ArgumentNullException("regionManager", "regionManager is null.");
            }
            this.regionManager = regionManager;

            CanNavigateBackwards = true;
            NavigateBackwardText = ViewersResource.NavigateBackwardText;
            BackwardViewType = typeof(LabelLayoutSelectionView);

            CanNavigateForwards = true;
            ForwardViewType = typeof(LabelOutputView);
            NavigateForwardText = ViewersResource.NavigateForwardText;

            ViewText = ViewersResource.ViewText;
        }

        public override bool OnNavigatingBackwardsFromHere()
        {

            // Yes is the default button. The answer is also the return value, so choosing No
            // returns false and nothing is cleared.
            bool result = MessageBox.Show(ViewersResource.WantToProcesMessage, ViewersResource.WantToProcesCaption, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes) == MessageBoxResult.Yes;

            // The region name is checked first because indexing the region collection with a
            // missing name would throw.
            if (result && regionManager.Regions.ContainsRegionWithName("PartEditorRegion"))
            {
                IRegion region = regionManager.Regions["PartEditorRegion"];

                foreach (var view in region.Views)
                {
                    // Each view in the region is expected to be a UserControl whose DataContext is
                    // an EditViewModelBase. Its data is cleared before the view is deactivated.
                    EditViewModelBase viewModel = (view as UserControl).DataContext as EditViewModelBase;
                    viewModel.Clear();
                    region.Deactivate(view);
                }
            }

            return result;
        }
    }
}
