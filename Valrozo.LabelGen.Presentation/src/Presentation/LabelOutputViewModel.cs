/*
 * Backs the output step, which can navigate only backwards, to LabelDesignView. The tabs come from
 * the Unity container: a print template view, plus two ImageOutputView instances resolved under
 * the registration names "file" and "clipboard", so each can be set up differently.
 */
namespace Valrozo.LabelGen.Presentation
{
    using System.Collections.Generic;
    using System.Diagnostics.Contracts;
    using Unity;
    using Unity.Injection;
    using Unity.Lifetime;
    using Unity.Resolution;

    public class LabelOutputViewModel : MainWorkflowViewModelBase
    {
        public LabelOutputViewModel(IUnityContainer container)
        {
            Contract.Requires(container != null, "container is null.");

            this.CanNavigateBackwards = true;
            this.BackwardViewType = typeof(LabelDesignView);

            this.ViewText = Source.Viewers.ViewersResource.ViewTextStep3;
            this.NavigateBackwardText = Source.Viewers.ViewersResource.LayoutBackwardText;

            // The list order is the tab order the view receives.
            this.Tabs = new List<object>{
                container.Resolve<PrintTemplateOutputView>(),
                container.Resolve<ImageOutputView>("file"),
                container.Resolve<ImageOutputView>("clipboard")
            };
        }

        /// <summary>
        /// Static, so the caption resource is shared by all instances.
        /// </summary>
        public static string HeaderInfo
        {
            get { return LabelOutputViewResource.TabControlCaption; }
        }

        public IEnumerable<object> Tabs { get; private set; }
    }
}
