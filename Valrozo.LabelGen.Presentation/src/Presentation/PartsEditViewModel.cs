/*
 * Lists the editable parts of the current project's label and shows the matching editor in
 * "PartEditorRegion" for the selected part. A project switch or a data change rebuilds the list
 * through CreateParts, which maps each part's data type to an editor view type and then selects
 * the first part. Selecting a part by binding, by the wrapping next/previous commands, or by a
 * ShowEditorForLabelPartEvent carrying a part id finds the registered view of that type, hands it
 * the label, part data and view client, and activates it. When the project becomes null, Parts is
 * cleared and every editor in the region is cleared and deactivated.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Regions;
using Valrozo.LabelGen.Infrastructure;
using Valrozo.LabelGen.Infrastructure.UI;
using Valrozo.Infrastructure;
using Valrozo.LabelGen.Model;

namespace Valrozo.LabelGen.Presentation
{
    public class PartsEditViewModel : ViewModelBase
    {
        public PartsEditViewModel(IEventAggregator eventAggregator, IRegionManager regionManager, IUserSession userSession)
        {
            if (eventAggregator == null)
            {
                throw new ArgumentNullException("eventAggregator", "eventAggregator is null.");
            }

            if (regionManager == null)
            {
                throw new ArgumentNullException("regionManager", "regionManager is null.");
            }

            if (userSession == null)
            {
                throw new ArgumentNullException("userSession", "userSession is null.");
            }

            // These subscriptions last as long as this object. Each project change moves the
            // DataChanged handler and rebuilds Parts.
            userSession.CurrentProjectChanged += OnCurrentProjectChanged;
            // Other modules open a part's editor by publishing its id. An id not in Parts makes
            // GetPart throw.
            eventAggregator.GetEvent<ShowEditorForLabelPartEvent>().Subscribe(SetSelectedItem);

            this.regionManager = regionManager;

            NextPartCommand = new DelegateCommand<EmptyCommandParameter>(NextPartCommandOnExecute, NextPartCommandOnCanExecute);
            PreviousPartCommand = new DelegateCommand<EmptyCommandParameter>(PreviousPartCommandOnExecute, PreviousPartCommandOnCanExecute);
        }

        public DelegateCommand<EmptyCommandParameter> NextPartCommand
        {
            get;
            private set;
        }

        public ReadOnlyCollection<PartInfo> Parts
        {
            get
            {
                return parts;
            }

            private set
            {
                if (value == parts)
                {
                    return;
                }

                parts = value;
                FirePropertyChanged("Parts");

                // Both commands' CanExecute depend on Parts and SelectedPart, so bound buttons are
                // re-queried whenever either changes.
                this.PreviousPartCommand.RaiseCanExecuteChanged();
                this.NextPartCommand.RaiseCanExecuteChanged();
            }
        }

        public DelegateCommand<EmptyCommandParameter> PreviousPartCommand
        {
            get;
            private set;
        }

        public PartInfo SelectedPart
        {
            get
            {
                return selectedPart;
            }

            set
            {
                if (selectedPart == value)
                {
                    return;
                }

                selectedPart = value;

                // Setting null only clears the selection and leaves the current editor active. A
                // non-null part is activated before PropertyChanged is raised, which needs a
                // current project and a registered region.
                if (selectedPart != null)
                {
                    ActivateSelectedPart();
                }

                FirePropertyChanged("SelectedPart");

                this.PreviousPartCommand.RaiseCanExecuteChanged();
                this.NextPartCommand.RaiseCanExecuteChanged();
            }
        }

        public void ActivateSelectedPart()
        {
            // Needs currentProject set and the part's editor view already in the region, or this
            // throws.
            object view = GetViewForSelectedPart(SelectedPart);
            SetUpView(view, currentProject.Data, SelectedPart);

            ActivateView(view);
        }

        public void SetSelectedPartToFirstPart()
        {
            // CreateParts can run before the region is registered; then nothing is selected here,
            // and the view's Loaded handler calls this again. Lists built by CreateParts always
            // hold at least the panel entry, so First() has an element.
            if (Parts == null || !this.regionManager.Regions.ContainsRegionWithName("PartEditorRegion"))
            {
                return;
            }

            SetSelectedItem(Parts.First().Id);
        }

        /// <summary>
        /// Checks run in order and the first matching data type wins. A safety label is further
        /// split by its layout's label type, and TextData by its Role. Unmatched data throws, so
        /// CreateParts fails for any part type not listed here.
        /// </summary>
        private static Type GetEditView(ILabelPartData partData)
        {
            if (partData == null)
            {
                throw new ArgumentNullException("partData", "partData is null.");
            }

            if (partData is SafetyLabelData)
            {
                string labelType = (partData as SafetyLabelData).PanelLayout.MetaData.LabelType;
                switch (labelType)
                {
                    case LabelTypesConstants.SafetyLabel:
                        return typeof(SafetyLabelPropertiesView);

                    case LabelTypesConstants.ClpLabel:
                        return typeof(ClpLabelProperties);

                    case LabelTypesConstants.PictogramLabel:
                        return typeof(PictogramLabelPropertiesView);

                    default:
                        throw new NotImplementedException("Unknown label type");
                }
            }

            if (partData is TextData)
            {
                if ((partData as TextData).Role == "ClpNominalQuantityPanel")
                {
                    return typeof(NominalQuantityEditor);
                }

                return typeof(WordMessageEditView);
            }

            if (partData is SymbolData)
            {
                return typeof(SafetySignSelectionView);
            }

            if (partData is SignalWordData)
            {
                return typeof(HazardSeverityLevelEditView);
            }

            if (partData is ClpLabelTextData)
            {
                return typeof(ClpMessageEditView);
            }

            if (partData is ClpProductIdentificationsData)
            {
                return typeof(ProductIdentifiersEditor);
            }

            if (partData is ContactData)
            {
                return typeof(SupplierEditor);
            }

            throw new InvalidOperationException("Unknown data type.");
        }

        private static void SetUpView(object view, SafetyLabelData labelPanel, PartInfo partInfo)
        {
            if (view == null)
            {
                throw new ArgumentNullException("view", "view is null.");
            }

            if (labelPanel == null)
            {
                throw new ArgumentNullException("labelPanel", "labelPanel is null.");
            }

            if (partInfo == null)
            {
                throw new ArgumentNullException("partInfo", "partInfo is null.");
            }

            // Each editor view must be a UserControl whose DataContext derives from
            // EditViewModelBase.
            EditViewModelBase viewModel = (view as System.Windows.Controls.UserControl).DataContext as EditViewModelBase;
            viewModel.SetEditedObject(labelPanel, partInfo.PartData, partInfo.ViewClient);
        }

        private void ActivateView(object view)
        {
            if (view == null)
            {
                throw new ArgumentNullException("view", "view is null.");
            }

            this.regionManager.Regions["PartEditorRegion"].Activate(view);
        }

        private void CreateParts(SafetyLabelData label)
        {
            if (label == null)
            {
                Parts = null;
                return;
            }

            // Only the label's first view definition is used to pick each view-enabled part's
            // view.
            ViewDefinition viewDefinition = label.ViewDefinitions.First().Value;
            List<PartInfo> newParts = new List<PartInfo>();

            // Panel itself
            newParts.Add(new PartInfo(label.PanelLayout.Id, label, null, GetEditView(label)));

            // Example: a view-enabled part with two view clients yields two entries that share the
            // same PartData but have their own ViewClient, id and caption. Any other part yields
            // one entry keyed by its dictionary key.
            foreach (KeyValuePair<string, ILabelPartData> item in label.Parts)
            {
                if (item.Value is IViewEnabled)
                {
                    View labelView = (item.Value as IViewEnabled).Views[viewDefinition.Id];

                    foreach (ViewClient viewClient in labelView.ViewClients.Values)
                    {
                        newParts.Add(new PartInfo(viewClient.Id, item.Value, viewClient, GetEditView(item.Value)));
                    }
                }
                else
                {
                    newParts.Add(new PartInfo(item.Key, item.Value, null, GetEditView(item.Value)));
                }
            }

            // Parts is assigned before selecting so that SetSelectedPartToFirstPart looks the id
            // up in the new list.
            Parts = new ReadOnlyCollection<PartInfo>(newParts);
            SetSelectedPartToFirstPart();
        }

        private void DeactivateView()
        {
            if (this.regionManager.Regions.ContainsRegionWithName("PartEditorRegion"))
            {
                IRegion region = this.regionManager.Regions["PartEditorRegion"];
                // Each editor's view model is cleared before its view is deactivated, leaving no
                // active editor in the region.
                foreach (object view in region.Views)
                {
                    EditViewModelBase viewModel = (view as System.Windows.Controls.UserControl).DataContext as EditViewModelBase;
                    viewModel.Clear();
                    region.Deactivate(view);
                }
            }
        }

        private void DoOnDataChanged()
        {
            // A null project passes null, which sets Parts to null instead of building a list.
            CreateParts(this.currentProject != null ? this.currentProject.Data : null);
        }

        private PartInfo GetPart(string dataId)
        {
            if (string.IsNullOrEmpty(dataId))
            {
                throw new ArgumentException("dataId is null or empty.", "dataId");
            }

            // Ids are compared exactly; if ids repeat, the first match wins.
            PartInfo foundPart = Parts.FirstOrDefault(
                delegate(PartInfo part)
                {
                    return part.Id == dataId;
                });

            if (foundPart == null)
            {
                throw new ArgumentOutOfRangeException("Cannot not find a valid data item with specified dataId", "dataId");
            }

            return foundPart;
        }

        private object GetViewForSelectedPart(PartInfo part)
        {
            if (part == null)
            {
                throw new ArgumentNullException("part", "part is null.");
            }

            IRegion region = this.regionManager.Regions["PartEditorRegion"];

            // Matches the exact runtime type, so the first view of that type in the region is
            // reused for every part of that type.
            object view = region.Views.FirstOrDefault(x => x.GetType() == part.EditViewType);

            if (view == null)
            {
                throw new InvalidOperationException("there is no view for the part");
            }

            return view;
        }

        private bool NextPartCommandOnCanExecute(EmptyCommandParameter argument)
        {
            return ((SelectedPart != null) && (Parts != null) && (Parts.Count > 0));
        }

        private void NextPartCommandOnExecute(EmptyCommandParameter argument)
        {
            if (!NextPartCommand.CanExecute(null))
            {
                return;
            }

            // Wraps around. With 3 parts and index 2 selected, newIndex is 3, which exceeds 2, so
            // the first part is selected. A selection not found in Parts gives IndexOf -1 and so
            // index 0.
            int newIndex = Parts.IndexOf(SelectedPart) + 1;
            SelectedPart = newIndex > (Parts.Count - 1) ? Parts.First() : Parts[newIndex];
        }

        private void OnCurrentProjectChanged(object sender, CurrentProjectChangedEventArgs e)
        {
            // Moving the DataChanged subscription means only the current project's changes trigger
            // rebuilds.
            if (e.OldProject != null)
            {
                e.OldProject.DataChanged -= Project_DataChanged;
            }

            if (e.NewProject != null)
            {
                e.NewProject.DataChanged += Project_DataChanged;
            }

            currentProject = e.NewProject;
            DoOnDataChanged();

            // Deactivation runs after the rebuild, once Parts has been set to null.
            if (currentProject == null)
            {
                DeactivateView();
            }
        }

        private bool PreviousPartCommandOnCanExecute(EmptyCommandParameter argument)
        {
            return ((SelectedPart != null) && (Parts != null) && (Parts.Count > 0));
        }

        private void PreviousPartCommandOnExecute(EmptyCommandParameter argument)
        {
            if (!PreviousPartCommandOnCanExecute(null))
            {
                return;
            }

            // Wraps around: at index 0 newindex is -1, so the last part is selected.
            int newindex = Parts.IndexOf(SelectedPart) - 1;
            SelectedPart = newindex < 0 ? Parts.Last() : Parts[newindex];
        }

        private void Project_DataChanged(object sender, EventArgs e)
        {
            DoOnDataChanged();
        }

        private void SetSelectedItem(string dataId)
        {
            if (string.IsNullOrEmpty(dataId))
            {
                throw new ArgumentException("dataId is null or empty.", "dataId");
            }

            SelectedPart = GetPart(dataId);
        }

        private Project currentProject;
        private ReadOnlyCollection<PartInfo> parts;
        private IRegionManager regionManager;
        private PartInfo selectedPart;

        /// <summary>
        /// Pairs one editable item with the editor view type that edits it. View-enabled data gets
        /// one entry per view client, identified by the client's id.
        /// </summary>
        public class PartInfo
        {
            public PartInfo(string id, ILabelPartData partData, ViewClient viewClient, Type editViewType)
            {
                if (string.IsNullOrEmpty(id))
                {
                    throw new ArgumentException("id is null or empty.", "id");
                }

                if (partData == null)
                {
                    throw new ArgumentNullException("partData", "partData is null.");
                }

                if (editViewType == null)
                {
                    throw new ArgumentNullException("editViewType", "editViewType is null.");
                }

                Id = id;
                Caption = GetCaption(partData, viewClient);
                PartData = partData;
                EditViewType = editViewType;
                ViewClient = viewClient;
            }

            public string Caption
            {
                get;
                private set;
            }

            public Type EditViewType
            {
                get;
                private set;
            }

            public string Id
            {
                get;
                private set;
            }

            public ILabelPartData PartData
            {
                get;
                private set;
            }

            public ViewClient ViewClient
            {
                get;
                private set;
            }

            private static string GetCaption(ILabelPartData partData, ViewClient viewClient)
            {
                // A view client's own layout item names the entry when present, so clients of one
                // part can carry their own names.
                BasePanel layoutItem = viewClient != null ? viewClient.LayoutItem : partData.LayoutItem;

                string displayName = layoutItem.DisplayName;
                string displayNamePostFix = layoutItem.DisplayNamePostFix;

                // Example: display name "Text" with postfix "2" gives "Text 2". A null or empty
                // postfix returns the display name alone.
                if (string.IsNullOrEmpty(displayNamePostFix))
                {
                    return displayName;
                }

                return string.Format("{0} {1}", displayName, displayNamePostFix);
            }
        }
    }
}
