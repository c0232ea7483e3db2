namespace Valrozo.LabelGen.Model
{
    using Valrozo.LabelGen.Model.Source.PanelLayout;

    /// <summary>
    /// The symbol panel.
    /// </summary>
    public class SymbolPanel : LeafPanel
    {
        /// <summary>
        /// Gets or sets a value indicating whether render for diamond shape.
        /// </summary>
        public bool RenderForDiamondShape { get; set; }

        /// <summary>
        /// Gets the default display name.
        /// </summary>
        protected override string GetDefaultDisplayName()
        {
            // Every SymbolPanel gets the same default display name, taken from
            // PanelLayoutResource.
            return PanelLayoutResource.ClpPictogramDisplayName;
        }
    }
}
