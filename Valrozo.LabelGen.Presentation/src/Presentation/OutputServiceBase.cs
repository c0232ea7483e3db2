using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Valrozo.LabelGen.Infrastructure.UI;
using Valrozo.LabelGen.Model;

namespace Valrozo.LabelGen.Presentation
{
    /// <summary>
    /// Base of the output services: builds the label canvas for output, bound to the label's data
    /// and scaled into the requested size. In Output mode the label canvas service draws the
    /// evaluation watermark while the session's user is evaluating.
    /// </summary>
    public abstract class OutputServiceBase
    {
        private readonly ILabelCanvasService labelCanvasService;
        private readonly IUserSession userSession;

        protected OutputServiceBase(ILabelCanvasService labelCanvasService, IUserSession userSession)
        {
            if (labelCanvasService == null)
            {
                throw new ArgumentNullException("labelCanvasService", "labelCanvasService is null.");
            }

            if (userSession == null)
            {
                throw new ArgumentNullException("userSession", "userSession is null.");
            }

            this.labelCanvasService = labelCanvasService;
            this.userSession = userSession;
        }

        /// <summary>
        /// Creates the label canvas at the origin, scaled uniformly to fit maxSize.
        /// </summary>
        protected Visual CreateLabel(SafetyLabelData safetyLabelData, Point origin, Size maxSize, LabelBuilderMode buildMode)
        {
            Canvas labelCanvas = labelCanvasService.GetLabelCanvas(safetyLabelData.PanelLayout, buildMode);
            labelCanvas.DataContext = new LabelDataContext(safetyLabelData, userSession.UserInfo);

            Size labelSize = new Size(labelCanvas.Width, labelCanvas.Height);
            double scale = Math.Min(maxSize.Width / labelSize.Width, maxSize.Height / labelSize.Height);

            if (origin.X != 0 || origin.Y != 0)
            {
                labelCanvas.Margin = new Thickness(origin.X, origin.Y, 0d, 0d);
            }

            labelCanvas.LayoutTransform = new ScaleTransform(scale, scale);
            labelCanvas.Measure(labelSize);
            labelCanvas.Arrange(new Rect(new Point(0, 0), maxSize));
            labelCanvas.UpdateLayout();

            return labelCanvas;
        }
    }
}
