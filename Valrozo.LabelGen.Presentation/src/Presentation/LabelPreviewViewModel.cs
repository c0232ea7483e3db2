/*
 * Builds the editable preview of the current project's safety label. The constructor subscribes to
 * the session's project-change event. Each project change moves the DataChanged subscription from
 * the old project to the new one. That switch, and every later data change, rebuilds the preview
 * through ShowLabel with the current project's data, or with null when there is no project.
 * ShowLabel rebuilds the id-to-part lookup before requesting a fresh edit-mode canvas, and a null
 * label clears both. Part ids picked in the preview reach editors through a published event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media;
using Valrozo.LabelGen.Infrastructure.UI;
using Valrozo.Infrastructure;
using Valrozo.LabelGen.Model;
using Microsoft.Practices.Prism.Events;

namespace Valrozo.LabelGen.Presentation
{
    public class LabelPreviewViewModel : ViewModelBase
    {
        private ILabelCanvasService labelCanvasService;

        private Canvas labelPanelCanvas;
        private Dictionary<string, LabelPartDataFacade> parts;
        private ShowEditorForLabelPartEvent showEditorForLabelPartEvent;
        /// <summary>
        /// The UserInfo reference is read once in the constructor, so if the session later replaces
        /// its UserInfo object, CompanyName does not see the new one.
        /// </summary>
        private UserInfo userInfo;

        public LabelPreviewViewModel(ILabelCanvasService labelCanvasService, IEventAggregator eventAggregator, IUserSession userSession)
        {
            if (labelCanvasService == null)
            {
                throw new ArgumentNullException("labelCanvasService", "labelCanvasService is null.");
            }
            if (eventAggregator == null)
            {
                throw new ArgumentNullException("eventAggregator", "eventAggregator is null.");
            }
            if (userSession == null)
            {
                throw new ArgumentNullException("userSession", "userSession is null.");
            }
            this.labelCanvasService = labelCanvasService;
            userSession.CurrentProjectChanged += OnCurrentProjectChanged;
            userInfo = userSession.UserInfo;

            showEditorForLabelPartEvent = eventAggregator.GetEvent<ShowEditorForLabelPartEvent>();
        }

        public string CompanyName
        {
            get
            {
                // Falls back to the resource text when the company name is null or empty.
                return !string.IsNullOrEmpty(userInfo.CompanyName) ? userInfo.CompanyName : Source.Viewers.ViewersResource.LabelgenEvaluatieCopanyname;
            }
        }

        public SolidColorBrush DefaultForegroundColor { get; private set; }

        public Canvas LabelPanelCanvas
        {
            get { return labelPanelCanvas; }
            private set
            {
                if (value == labelPanelCanvas)
                {
                    return;
                }
                labelPanelCanvas = value;
                FirePropertyChanged("LabelPanelCanvas");
            }
        }

        public Dictionary<string, LabelPartDataFacade> Parts
        {
            get { return parts; }
            private set
            {
                if (value == parts)
                {
                    return;
                }
                parts = value;
                FirePropertyChanged("Parts");
            }
        }

        private Project CurrentProject { get; set; }

        public void ShowLabel(SafetyLabelData safetyLabelData)
        {
            // The canvas setter ignores an assignment of the same reference. Clearing it first
            // guarantees a change notification even if the canvas service hands back the same
            // Canvas instance.
            LabelPanelCanvas = null;
            DefaultForegroundColor = new SolidColorBrush(SafetyColors.Black);
            CreateParts(safetyLabelData);
            CreateCanvas(safetyLabelData);
        }

        internal void ShowEditorForPartWithId(string id)
        {
            showEditorForLabelPartEvent.Publish(id);
        }

        private void CreateCanvas(SafetyLabelData safetyLabelData)
        {
            // A null label yields a null canvas rather than a service call.
            LabelPanelCanvas = safetyLabelData != null ? labelCanvasService.GetLabelCanvas(safetyLabelData.PanelLayout, LabelBuilderMode.Edit) : null;
        }

        private void CreateParts(SafetyLabelData label)
        {
            if (label != null)
            {
                // Every view-enabled part is resolved against the first view definition only. LINQ
                // First throws InvalidOperationException when ViewDefinitions is empty.
                var viewDef = label.ViewDefinitions.First().Value;
                Parts = new Dictionary<string, LabelPartDataFacade>();
                // The panel layout gets its own entry under its id, with the label as both owner
                // and part and no view client.
                Parts.Add(label.PanelLayout.Id, new LabelPartDataFacade(label, label, null));
                foreach (var part in label.Parts)
                {
                    if (part.Value is IViewEnabled)
                    {
                        // View-enabled parts contribute one entry per view client, keyed by the
                        // client's id rather than the part key. A part with three clients
                        // therefore yields three entries that share the same part. Dictionary.Add
                        // throws if any id repeats across the layout, the clients and the plain
                        // parts.
                        var view = (part.Value as IViewEnabled).Views[viewDef.Id];
                        foreach (var viewClient in view.ViewClients.Values)
                        {
                            Parts.Add(viewClient.Id, new LabelPartDataFacade(label, part.Value, viewClient));
                        }
                    }
                    else
                    {
                        Parts.Add(part.Key, new LabelPartDataFacade(label, part.Value, null));
                    }
                }
            }
            else
            {
                Parts = null;
            }
        }

        private void DoOnDataChanged()
        {
            ShowLabel(CurrentProject != null ? CurrentProject.Data : null);
        }

        private void OnCurrentProjectChanged(object sender, CurrentProjectChangedEventArgs e)
        {
            if (e.OldProject != null)
            {
                // Unhooking the old project stops its data changes from rebuilding a preview that
                // now belongs to another project.
                e.OldProject.DataChanged -= Project_DataChanged;
            }

            if (e.NewProject != null)
            {
                e.NewProject.DataChanged += Project_DataChanged;
            }
            // CurrentProject must be assigned before DoOnDataChanged, because that method reads it
            // to pick the data to show.
            CurrentProject = e.NewProject;
            DoOnDataChanged();
        }

        private void Project_DataChanged(object sender, EventArgs e)
        {
            DoOnDataChanged();
        }
    }
}
