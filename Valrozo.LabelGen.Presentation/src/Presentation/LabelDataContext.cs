using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using Valrozo.Infrastructure;
using Valrozo.LabelGen.Model;

namespace Valrozo.LabelGen.Presentation
{
    /// <summary>
    /// Binding source of a label canvas built outside the design step (layout previews, print and
    /// image output): the parts by id, the company name and the default foreground colour, the
    /// same members LabelPreviewViewModel offers the editor's canvas.
    /// </summary>
    public class LabelDataContext
    {
        private readonly UserInfo userInfo;

        /// <summary>
        /// Initializes a new instance of the <see cref="LabelDataContext"/> class.
        /// </summary>
        /// <param name="label">The label drawn on the canvas.</param>
        /// <param name="userInfo">The user information that gives the company name.</param>
        public LabelDataContext(SafetyLabelData label, UserInfo userInfo)
        {
            if (label == null)
            {
                throw new ArgumentNullException("label", "label is null.");
            }

            this.userInfo = userInfo;
            DefaultForegroundColor = new SolidColorBrush(SafetyColors.Black);

            // Keyed as in LabelPreviewViewModel: the panel layout by its id, view-enabled parts by
            // the view clients of the first view definition, other parts by their key.
            var viewDefinition = label.ViewDefinitions.First().Value;
            Parts = new Dictionary<string, LabelPartDataFacade>();
            Parts.Add(label.PanelLayout.Id, new LabelPartDataFacade(label, label, null));
            foreach (var part in label.Parts)
            {
                if (part.Value is IViewEnabled)
                {
                    foreach (var viewClient in (part.Value as IViewEnabled).Views[viewDefinition.Id].ViewClients.Values)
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

        /// <summary>
        /// Gets the company name, or the evaluation text when the user has none.
        /// </summary>
        public string CompanyName
        {
            get
            {
                return userInfo != null && !string.IsNullOrEmpty(userInfo.CompanyName) ? userInfo.CompanyName : Source.Viewers.ViewersResource.LabelgenEvaluatieCopanyname;
            }
        }

        public SolidColorBrush DefaultForegroundColor { get; private set; }

        public Dictionary<string, LabelPartDataFacade> Parts { get; private set; }
    }
}
