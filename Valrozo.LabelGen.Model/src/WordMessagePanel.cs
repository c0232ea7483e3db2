using Valrozo.LabelGen.Model.Source.PanelLayout;

namespace Valrozo.LabelGen.Model
{
    /// <summary>
    ///   A BasePanel that could render a  <see cref="WordMessageData"/> object.<br/>
    /// </summary>
    public class WordMessagePanel : LeafWithSharedDataPanel
    {
        #region Properties

        /// <summary>
        ///   Gets/sets if the SignalWord.ClpSymbol.SymbolImage should be displayed serving as part of the SignalWord.
        /// </summary>
        public bool RenderAsSupplementarySign { get; set; }

        #endregion

        #region Methods


        /// <summary>
        ///   Gets the default display name.
        /// </summary>
        /// <returns>
        ///   The default display name.
        /// </returns>
        protected override string GetDefaultDisplayName()
        {
            // Used only while no non-empty DisplayName has been set.
            return PanelLayoutResource.SafetylabelTextMessageDisplayName;
        }

        /// <summary>
        ///   Returns the default text size ratio.
        /// </summary>
        /// <returns>
        ///   A 
        ///   <see> 
        ///     <cref> double </cref>
        ///   </see>
        ///   value indicates the default text symbol height ratio.
        /// </returns>
        protected override double GetDefaultTextSizeRatio()
        {
            // Applies only while TextSizeRatio is unset or not positive. Any explicit positive
            // ratio takes precedence.
            return 6.5;
        }

        #endregion
    }
}
