using System.Diagnostics.CodeAnalysis;

namespace Valrozo.LabelGen.Model
{
  using Source.PanelLayout;

  /// <summary>
  /// A panel that can display the supplier name, closest relative to the user, and their phone number.
  /// </summary>
  [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Outside of our control.")]
  public class ClpSupplierInfoPanel : LeafPanel
  {
    /// <summary>
    /// Get the default display name.
    /// </summary>
    /// <returns>The default display name.</returns>
    protected override string GetDefaultDisplayName()
    {
      return PanelLayoutResource.ClpSupplierIdentifierDisplayName;
    }

    /// <summary>
    /// Get default text size ratio.
    /// </summary>
    /// <returns>The default text size ratio.</returns>
    protected override double GetDefaultTextSizeRatio()
    {
      return 0.8;
    }
  }
}
