/*
 * Defines a leaf panel with shared data that differs from its base only in two defaults: a display
 * name read from PanelLayoutResource and a text size ratio of 1.0.
 */
using Valrozo.LabelGen.Model.Source.PanelLayout;

namespace Valrozo.LabelGen.Model
{
    /// <summary>
    /// A panel for product identifiers
    /// </summary>
    public class ClpProductIdentifiersPanel : LeafWithSharedDataPanel
    {
        #region Methods (2) 

        // Protected Methods (2) 

        protected override string GetDefaultDisplayName()
        {
            return PanelLayoutResource.ClpProductIdentifierDisplayName;
        }

        protected override double GetDefaultTextSizeRatio() 
        {
            return 1.0;
        }

        #endregion Methods 
    }
}
