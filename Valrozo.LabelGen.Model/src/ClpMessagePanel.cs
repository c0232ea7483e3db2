using System.Diagnostics.CodeAnalysis;

namespace Valrozo.LabelGen.Model
{
  using Source.PanelLayout;

  /// <summary>
  /// A panel that can display a hazard statement, precautionary statement, or a warning.
  /// </summary>
  [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Outside of our control since framework besides the subclassing adds this overhead.")]
  public class ClpMessagePanel : LeafWithSharedDataPanel
  {
    /// <summary>
    /// Get the default display name.
    /// </summary>
    /// <returns>The default display name.</returns>
    protected override string GetDefaultDisplayName()
    {
      // The display name comes from the panel layout resources.
      return PanelLayoutResource.ClpMessagePanelDisplayName;
    }

    /// <summary>
    /// Get default text size ratio.
    /// </summary>
    /// <returns>The default text size ratio.</returns>
    protected override double GetDefaultTextSizeRatio()
    {
      // This matches the supplier panel's ratio and is smaller than the nominal quantity panel's
      // 1.4.
      return 0.8;
    }
  }
}
