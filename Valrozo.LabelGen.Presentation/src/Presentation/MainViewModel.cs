/*
 * Drives a step-by-step workflow over views registered in the "MainviewWorkspaceRegion" region.
 * Each step's view model names the types of its forward and backward neighbours. Activating a view
 * resolves those neighbours among the region's views, activates the view in the region, and
 * refreshes every bound property and both commands. Navigating asks the departing view model for
 * consent, then activates the neighbour and tells its view model it was navigated to. The
 * can-execute checks stay false until NavigateToView has set a current view.
 */
using System;
using System.Linq;
using Valrozo.LabelGen.Infrastructure.UI;
using Valrozo.Infrastructure;
using Valrozo.LabelGen.Model;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Regions;

namespace Valrozo.LabelGen.Presentation
{
    public class MainViewModel : NotifyChangedBase
    {
        private IMainWorkflowView backwardsView;
        private IMainWorkflowView currentView;
        private IMainWorkflowView forwardsView;
        private IRegion mainViewRegion;
        private IRegionManager regionManager;

        public MainViewModel(IEventAggregator eventAggregator, IRegionManager regionManager)
        {
            if (regionManager == null)
            {
                throw new ArgumentNullException("regionManager", "regionManager is null.");
            }
            this.regionManager = regionManager;

            // Forward execution is bound directly to the handler, while the backward command
            // routes through the event aggregator.
            ForwardCommand = new DelegateCommand<EmptyCommandParameter>(OnNavigateForwards, OnCanNavigateForwards);
            // The wizard's back command publishes the backwards request, like the layout step's
            // forward command does; the subscription below then navigates.
            var requestToNavigateBackwardsEvent = eventAggregator.GetEvent<RequestToNavigateBackwardsEvent>();
            BackwardCommand = new DelegateCommand<EmptyCommandParameter>(e => requestToNavigateBackwardsEvent.Publish(EmptyEventPayload.Empty), OnCanNavigateBackwards);

            // Raising the request events bypasses the commands' can-execute checks; execution
            // assumes a current view exists.
            eventAggregator.GetEvent<RequestToNavigateForwardsEvent>().Subscribe(e => ForwardCommand.Execute(null));
            requestToNavigateBackwardsEvent.Subscribe(e => OnNavigateBackwards(null));
        }

        public DelegateCommand<EmptyCommandParameter> BackwardCommand { get; private set; }

        public string BackwardsText
        {
            get
            {
                return currentView != null && currentView.ViewModel != null && !string.IsNullOrEmpty(currentView.ViewModel.NavigateBackwardText) ? currentView.ViewModel.NavigateBackwardText : string.Empty;
            }
        }

        public bool CanNavigateBackwards
        {
            // This needs both a resolved neighbour and the view model's own flag. For example, a
            // backward type naming a view absent from the region keeps this false even when the
            // view model allows going back.
            get { return backwardsView != null && currentView != null && currentView.ViewModel != null && currentView.ViewModel.CanNavigateBackwards; }
        }

        public bool CanNavigateForwards
        {
            get { return forwardsView != null && currentView != null && currentView.ViewModel != null && currentView.ViewModel.CanNavigateForwards; }
        }

        public string CurrentViewText
        {
            get { return currentView != null && currentView.ViewModel != null ? currentView.ViewModel.ViewText : string.Empty; }
        }

        public string FirstViewTypeName { get; set; }

        public DelegateCommand<EmptyCommandParameter> ForwardCommand { get; private set; }

        public string ForwardsText
        {
            get
            {
                return currentView != null && currentView.ViewModel != null && !string.IsNullOrEmpty(currentView.ViewModel.NavigateForwardText) ? currentView.ViewModel.NavigateForwardText : string.Empty;
            }
        }

        public bool HasBackwardsStep
        {
            get { return backwardsView != null; }
        }

        public bool HasForwardsStep
        {
            get { return forwardsView != null; }
        }

        public void NavigateToView(Type viewType)
        {
            if (viewType == null)
            {
                throw new ArgumentNullException("viewType", "viewType is null.");
            }
            if (mainViewRegion == null)
            {
                // The region is looked up lazily on the first call, so it only has to be
                // registered by the time the first step is shown.
                mainViewRegion = regionManager.Regions["MainviewWorkspaceRegion"];
            }

            ActivateView(FindViewByType(viewType));
        }

        private void ActivateView(IMainWorkflowView view)
        {
            // Neighbours are computed from the new current view's model, so currentView must be
            // assigned before the two lookups.
            currentView = view;
            forwardsView = GetForwardView();
            backwardsView = GetBackwardView();

            mainViewRegion.Activate(view);

            // A null property name signals that all properties changed, which refreshes the text
            // and flag properties derived from currentView.
            FirePropertyChanged(null);
            // Can-execute depends on the newly resolved neighbours, so both commands are told to
            // requery.
            ForwardCommand.RaiseCanExecuteChanged();
            BackwardCommand.RaiseCanExecuteChanged();
        }

        private IMainWorkflowView FindViewByType(Type viewType)
        {
            // Matching uses exact runtime type equality, so a view whose type merely derives from
            // viewType is not found.
            object view = mainViewRegion.Views.FirstOrDefault(v => v.GetType() == viewType);
            if (view == null)
            {
                throw new ArgumentOutOfRangeException("unknown view");
            }
            var result = view as IMainWorkflowView;

            if (result == null)
            {
                throw new ArgumentException("viewType is not a WorkFlowView");
            }
            return result;
        }

        private IMainWorkflowView GetBackwardView()
        {
            // The "as" cast means a neighbour type that is not in the region, or is not a workflow
            // view, leaves the neighbour null, and that direction is disabled.
            return currentView != null && currentView.ViewModel != null && currentView.ViewModel.BackwardViewType != null ? mainViewRegion.Views.FirstOrDefault(v => v.GetType() == currentView.ViewModel.BackwardViewType) as IMainWorkflowView : null;
        }

        private IMainWorkflowView GetForwardView()
        {
            // Same resolution as the backward lookup, driven by ForwardViewType.
            return currentView != null && currentView.ViewModel != null && currentView.ViewModel.ForwardViewType != null ? mainViewRegion.Views.FirstOrDefault(v => v.GetType() == currentView.ViewModel.ForwardViewType) as IMainWorkflowView : null;
        }

        private bool OnCanNavigateBackwards(EmptyCommandParameter arg)
        {
            return CanNavigateBackwards;
        }

        private bool OnCanNavigateForwards(EmptyCommandParameter arg)
        {
            return CanNavigateForwards;
        }

        private void OnNavigateBackwards(EmptyCommandParameter obj)
        {
            // A false return from the departing view model cancels the move and leaves every field
            // unchanged.
            if (currentView.ViewModel.OnNavigatingBackwardsFromHere())
            {
                ActivateView(backwardsView);
                // After ActivateView, currentView already points at the backward view, so this
                // notifies the destination, not the step just left.
                currentView.ViewModel.OnNavigatedToHere();
            }
        }

        private void OnNavigateForwards(EmptyCommandParameter obj)
        {
            if (currentView.ViewModel.OnNavigatingForwardsFromHere())
            {
                ActivateView(forwardsView);
                // As in the backward case, this notifies the newly activated forward step.
                currentView.ViewModel.OnNavigatedToHere();
            }
        }
    }
}
