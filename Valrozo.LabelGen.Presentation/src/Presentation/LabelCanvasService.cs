/*
 * Turns a label definition into a WPF Canvas by passing it through the layout engine and then the
 * label builder. All three collaborators are injected and null-checked at construction, and the
 * user session is read again on every call, so each canvas uses the evaluation state current at
 * that moment.
 */
namespace Valrozo.LabelGen.Presentation
{
    using System;
    using System.Windows.Controls;
    using Valrozo.LabelGen.Model;

    public class LabelCanvasService : ILabelCanvasService
    {
        private readonly ILabelBuilder labelbuilder;
        private readonly ILayoutEngine layoutEngine;
        private readonly Infrastructure.UI.IUserSession userSession;

        /// <summary>
        /// Initializes a new instance of the <see cref="LabelCanvasService"/> class.
        /// </summary>
        public LabelCanvasService(ILabelBuilder labelbuilder, ILayoutEngine layoutEngine, Infrastructure.UI.IUserSession userSession)
        {
            if (labelbuilder == null) { throw new ArgumentNullException("labelbuilder", "labelbuilder is null."); }
            if (layoutEngine == null) { throw new ArgumentNullException("layoutEngine", "layoutEngine is null."); }
            if (userSession == null) { throw new ArgumentNullException("userSession", "userSession is null."); }

            this.labelbuilder = labelbuilder;
            this.layoutEngine = layoutEngine;
            this.userSession = userSession;
        }

        /// <summary>
        /// Layout runs first, and its result goes to the builder with the given mode; the current
        /// user's IsEvaluating flag is passed as the builder's third argument.
        /// </summary>
        public Canvas GetLabelCanvas(LabelDefinition panel, LabelBuilderMode buildermode)
        {
            return this.labelbuilder.Build(this.layoutEngine.Layout(panel), buildermode, this.userSession.UserInfo.IsEvaluating);
        }
    }
}
