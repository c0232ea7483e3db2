/*
 * Defines the signal word leaf panel, which sets its Height to 0.2 in its constructor and takes
 * its default display name from PanelLayoutResource.
 */
using Valrozo.LabelGen.Model.Source.PanelLayout;

namespace Valrozo.LabelGen.Model
{
    /// <summary>
    /// The panel for the signal word
    /// </summary>
    public class SignalWordPanel : LeafWithSharedDataPanel
    {
        public SignalWordPanel() 
        {
            this.Height = 0.2;

        }

        #region Methods (1) 

        // Protected Methods (1) 

        protected override string GetDefaultDisplayName()
        {
            return PanelLayoutResource.SafetyLabelSignalWordDisplayName;
        } 

        #endregion Methods 
    }
}
