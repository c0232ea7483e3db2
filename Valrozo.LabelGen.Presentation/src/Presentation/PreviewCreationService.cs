/*
 * Builds a preview visual for a layout. The label factory creates sample label data for the
 * layout, standard and language. The canvas service supplies that layout's canvas in Preview mode.
 * The canvas then gets a data context that pairs the sample with the session's user info, so its
 * bindings draw the sample.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media;
using Valrozo.LabelGen.Infrastructure.Repositories;
using Valrozo.LabelGen.Infrastructure.UI;
using Valrozo.LabelGen.Model;

namespace Valrozo.LabelGen.Presentation
{
    /// <summary>
    /// Draws a layout as a sample label (the factory's sample content in the given standard and
    /// language) for the layout choice.
    /// </summary>
    public class PreviewCreationService : IPreviewCreationService
    {
        private readonly ILabelCanvasService labelCanvasService;
        private readonly ILabelFactory labelFactory;
        private readonly IUserSession userSession;

        /// <summary>
        /// All three services are required; a null one throws before any field is set.
        /// </summary>
        public PreviewCreationService(ILabelCanvasService labelCanvasService, ILabelFactory labelFactory, IUserSession userSession)
        {
            if (labelCanvasService == null)
            {
                throw new ArgumentNullException("labelCanvasService", "labelCanvasService is null.");
            }

            if (labelFactory == null)
            {
                throw new ArgumentNullException("labelFactory", "labelFactory is null.");
            }

            if (userSession == null)
            {
                throw new ArgumentNullException("userSession", "userSession is null.");
            }

            this.labelCanvasService = labelCanvasService;
            this.labelFactory = labelFactory;
            this.userSession = userSession;
        }

        public Visual CreatePreview(LabelDefinition layout, StandardCode leadingStandard, Language primairyLanguage)
        {
            // Each call asks the factory for a new label, so every preview is drawn from its own
            // data; the final true is passed to the factory as given.
            SafetyLabelData sample = labelFactory.CreateNewLabel(layout, leadingStandard, primairyLanguage, true);
            Canvas canvas = labelCanvasService.GetLabelCanvas(layout, LabelBuilderMode.Preview);
            // The canvas is returned unmeasured and unscaled, at the size the canvas service gave
            // it.
            canvas.DataContext = new LabelDataContext(sample, userSession.UserInfo);
            return canvas;
        }
    }
}
