namespace Valrozo.LabelGen.Model
{
  using System.Windows.Media;

  /// <summary>
  /// Contains all definitions of safety colors.
  /// </summary>
  public static class SafetyColors
  {
    /// <summary>
    /// Gets the color of black.
    /// </summary>
    public static Color Black
    {
      get
      {
        // Every getter returns a new Color value, so callers can change their copy without
        // affecting the definition.
        return Color.FromRgb(0x26, 0x26, 0x27);
      }
    }

    /// <summary>
    /// Gets the color of blue.
    /// </summary>
    public static Color Blue
    {
      get
      {
        return Color.FromRgb(0x00, 0x47, 0x85);
      }
    }

    /// <summary>
    /// Gets the color of green.
    /// </summary>
    public static Color Green
    {
      get
      {
        return Color.FromRgb(0x00, 0x7E, 0x4E);
      }
    }

    /// <summary>
    /// Gets the color of orange.
    /// </summary>
    public static Color Orange
    {
      get
      {
        return Color.FromRgb(0xD1, 0x59, 0x1A);
      }
    }

    /// <summary>
    /// Gets the color red.
    /// </summary>
    public static Color Red
    {
      get
      {
        return Color.FromRgb(0x9E, 0x15, 0x19);
      }
    }

    /// <summary>
    /// Gets the color of white.
    /// </summary>
    public static Color White
    {
      get
      {
        return Color.FromRgb(0xFF, 0xFF, 0xFF);
      }
    }

    /// <summary>
    /// Gets the color of yellow.
    /// </summary>
    public static Color Yellow
    {
      get
      {
        // Yellow is the caution background, with Black as its contrast colour in
        // AnsiSeverityLevel.
        return Color.FromRgb(0xF5, 0xAC, 0x00);
      }
    }
  }
}
