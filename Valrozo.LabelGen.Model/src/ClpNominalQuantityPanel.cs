namespace Valrozo.LabelGen.Model
{
  using Source.PanelLayout;

  /// <summary>
  /// A panel that can display SubstanceNominalQuantity.
  /// </summary>
  public class ClpNominalQuantityPanel : LeafPanel
  {
    /// <summary>
    /// Get the default display name.
    /// </summary>
    /// <returns>The default display name.</returns>
    protected override string GetDefaultDisplayName()
    {
      // The display name comes from the panel layout resources, so it is localized there and not
      // here.
      return PanelLayoutResource.ClpNominalQuantityDisplayName;
    }

    /// <summary>
    /// Get default text size ratio.
    /// </summary>
    /// <returns>The default text size ratio.</returns>
    protected override double GetDefaultTextSizeRatio()
    {
      // This is above the 0.8 used by the message and supplier panels, so nominal quantity text is
      // larger by default.
      return 1.4;
    }
  }
}
