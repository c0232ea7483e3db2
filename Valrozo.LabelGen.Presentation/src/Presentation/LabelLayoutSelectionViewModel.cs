/*
 * Lets the user pick a label layout for the current project. The constructor reads the available
 * layouts once, filters them to the safety label type, builds a preview for each and selects the
 * first. The list is filtered again when the session's current project changes, or when that
 * project's data changes to a different, non-empty label type. Forwarding is enabled only while a
 * layout is selected. Running the command publishes a navigate-forwards event, and leaving this
 * step applies the chosen layout to the project's label data.
 */
namespace Valrozo.LabelGen.Presentation
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Media;
    using Valrozo.LabelGen.Infrastructure.Repositories;
    using Valrozo.LabelGen.Infrastructure.UI;
    using Valrozo.Infrastructure;
    using Valrozo.LabelGen.Model;
    using Valrozo.LabelGen.Presentation.Source.Viewers;
    using Microsoft.Practices.Prism.Events;
    using Microsoft.Practices.Prism.Commands;
    using System.Windows.Data;

    public class LabelLayoutSelectionViewModel : MainWorkflowViewModelBase
    {
        private IList<LabelDefinition> availableLayouts;
        private Project currentProject;
        private ILabelFactory labelFactory;
        private string labelType;
        private ICollectionView layoutInfoItems;
        private IPreviewCreationService previewCreationService;
        private RequestToNavigateForwardsEvent requestToNavigateForwardsEvent;
        private LayoutInfo selectedLayoutInfoItem;

        /// <summary>
        /// Initializes a new instance of the <see cref="LabelLayoutSelectionViewModel"/> class.
        /// </summary>
        public LabelLayoutSelectionViewModel(IEventAggregator eventAggregator, ILabelFactory labelFactory, ILabelDataRepository repository, IPreviewCreationService previewCreationService, IUserSession userSession)
        {
            if (eventAggregator == null)
            {
                throw new ArgumentNullException("eventAggregator", "eventAggregator is null.");
            }

            if (labelFactory == null)
            {
                throw new ArgumentNullException("labelFactory", "labelFactory is null.");
            }

            if (repository == null)
            {
                throw new ArgumentNullException("repository", "repository is null.");
            }

            if (previewCreationService == null)
            {
                throw new ArgumentNullException("previewCreationService", "previewCreationService is null.");
            }

            if (userSession == null)
            {
                throw new ArgumentNullException("userSession", "userSession is null.");
            }

            // The handler also moves the DataChanged subscription from the old project to the new
            // one, so only the current project can trigger a rebuild.
            userSession.CurrentProjectChanged += this.OnCurrentProjectChanged;

            this.labelFactory = labelFactory;
            this.previewCreationService = previewCreationService;
            // The layouts are read only here; every later filter works on this list.
            this.availableLayouts = repository.GetAvailableLayouts();

            // ForwardCommand must exist before SetLayoutItems runs, because setting
            // SelectedLayoutInfoItem calls ForwardCommand.RaiseCanExecuteChanged, which would
            // throw a NullReferenceException if the command were null.
            this.ForwardCommand = new DelegateCommand<EmptyCommandParameter>(this.OnNavigateForwards, this.OnCanNavigateForwards);
            this.labelType = LabelTypesConstants.SafetyLabel;
            this.SetLayoutItems();

            // OnCanNavigateForwards needs both this flag and a non-null selection.
            this.CanNavigateForwards = true;
            this.ForwardViewType = typeof(LabelDesignView);

            this.ViewText = ViewersResource.ViewTextStep1;
            this.NavigateForwardText = ViewersResource.LayoutForwardText;

            this.requestToNavigateForwardsEvent = eventAggregator.GetEvent<RequestToNavigateForwardsEvent>();
        }

        public DelegateCommand<EmptyCommandParameter> ForwardCommand { get; private set; }

        public ICollectionView LayoutInfoItems
        {
            get
            {
                return this.layoutInfoItems;
            }

            private set
            {
                // This is a reference comparison; each SetLayoutItems call wraps a new list in its
                // default view, so a rebuild raises the notification.
                if (value == this.layoutInfoItems)
                {
                    return;
                }

                this.layoutInfoItems = value;
                this.FirePropertyChanged("LayoutInfoItems");
            }
        }

        public LayoutInfo SelectedLayoutInfoItem
        {
            get
            {
                return this.selectedLayoutInfoItem;
            }

            set
            {
                if (value == this.selectedLayoutInfoItem)
                {
                    return;
                }

                this.selectedLayoutInfoItem = value;
                this.FirePropertyChanged("SelectedLayoutInfoItem");
                // A null selection must disable forwarding, so CanExecute is re-evaluated on every
                // change.
                this.ForwardCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Requires a current project and a selected layout. With no label data yet, a new label is
        /// created from the layout. Otherwise the existing data is passed to ChangeLayoutOfLabel
        /// with the new layout, and the result replaces it. The method always allows navigation.
        /// </summary>
        public override bool OnNavigatingForwardsFromHere()
        {
            if (this.currentProject.Data == null)
            {
                this.currentProject.Data = this.labelFactory.CreateNewLabel(this.SelectedLayoutInfoItem.Layout);
            }
            else
            {
                this.currentProject.Data = this.labelFactory.ChangeLayoutOfLabel(this.currentProject.Data, this.SelectedLayoutInfoItem.Layout);
            }

            return true;
        }

        private void DoOnDataChanged()
        {
            if (this.currentProject == null)
            {
                return;
            }

            // For example, if labelType is the safety type and the project's type is empty or also
            // the safety type, nothing happens. A different type replaces labelType and rebuilds
            // the list, which resets the selection to the first matching layout.
            if (string.IsNullOrEmpty(this.currentProject.LabelType) || (this.currentProject.LabelType == this.labelType))
            {
                return;
            }

            this.labelType = this.currentProject.LabelType;
            this.SetLayoutItems();
        }

        private bool OnCanNavigateForwards(EmptyCommandParameter parameter)
        {
            return (this.SelectedLayoutInfoItem != null && this.CanNavigateForwards);
        }

        private void OnCurrentProjectChanged(object sender, CurrentProjectChangedEventArgs e)
        {
            if (e.OldProject != null)
            {
                e.OldProject.DataChanged -= this.Project_DataChanged;
            }

            if (e.NewProject != null)
            {
                e.NewProject.DataChanged += this.Project_DataChanged;
            }

            this.currentProject = e.NewProject;
            // Runs at once, so a new project's label type is applied without waiting for a
            // DataChanged event; a null project returns early.
            this.DoOnDataChanged();
        }

        private void OnNavigateForwards(EmptyCommandParameter obj)
        {
            this.requestToNavigateForwardsEvent.Publish(EmptyEventPayload.Empty);
        }

        private void Project_DataChanged(object sender, EventArgs e)
        {
            this.DoOnDataChanged();
        }

        private void SetLayoutItems()
        {
            // Previews always use ISO3864V1 and English. The query is deferred; ToList below runs
            // it once, so each preview is created a single time.
            IEnumerable<LayoutInfo> layouts = from layout in this.availableLayouts where (layout.MetaData.LabelType == this.labelType) select new LayoutInfo(layout, this.previewCreationService.CreatePreview(layout, StandardCode.ISO3864V1, Language.English));
            this.LayoutInfoItems = CollectionViewSource.GetDefaultView(layouts.ToList());
            // The source is the list built above, so the cast succeeds. FirstOrDefault yields null
            // when no layout has this label type, which disables ForwardCommand.
            this.SelectedLayoutInfoItem = (this.LayoutInfoItems.SourceCollection as IList<LayoutInfo>).FirstOrDefault();
        }

        public class LayoutInfo
        {
            public LayoutInfo(LabelDefinition layout, Visual preview)
            {
                this.Layout = layout;
                this.Preview = preview;
            }

            public LabelDefinition Layout { get; private set; }

            public Visual Preview { get; private set; }
        }
    }
}
