/*
 * Holds the navigation data of one workflow step: the target view types, whether each direction is
 * allowed, and the texts shown. The hooks let a step act on arrival or departure, and the base
 * versions do nothing and always return true.
 */
namespace Valrozo.LabelGen.Presentation
{
    using System;
    using Valrozo.LabelGen.Infrastructure.UI;

    /// <summary>
    /// Base class for navigable view models.
    /// </summary>
    public class MainWorkflowViewModelBase : ViewModelBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MainWorkflowViewModelBase"/> class.
        /// </summary>
        public MainWorkflowViewModelBase() : base()
        {
            // Only ViewText starts as an empty string; the navigation texts and view types stay
            // null until a derived class sets them.
            this.ViewText = string.Empty;
        }

        public Type BackwardViewType { get; protected set; }

        public bool CanNavigateBackwards { get; protected set; }

        public bool CanNavigateForwards { get; protected set; }

        public Type ForwardViewType { get; protected set; }

        public string NavigateBackwardText { get; protected set; }

        public string NavigateForwardText { get; protected set; }

        public string ViewText { get; protected set; }

        public virtual void OnNavigatedToHere() { }

        public virtual bool OnNavigatingBackwardsFromHere()
        {
            return true;
        }

        /// <summary>
        /// LabelLayoutSelectionViewModel overrides this to write the chosen layout into the project
        /// before leaving.
        /// </summary>
        public virtual bool OnNavigatingForwardsFromHere()
        {
            return true;
        }
    }
}
