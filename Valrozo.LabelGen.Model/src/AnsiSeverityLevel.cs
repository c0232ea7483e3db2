namespace Valrozo.LabelGen.Model
{
  using System;
  using System.Collections.Generic;
  using System.Windows;
  using System.Windows.Markup;
  using System.Windows.Media;
  using Valrozo.LabelGen.Model.Source.PanelLayout;

  /// <summary>
  /// Define an ANSI/NEMA Z535.4-2007 or ANSI/NEMA Z535.4-2011 severity level.
  /// </summary>
  public class AnsiSeverityLevel : HazardSeverityLevel
  {
    /// <summary>
    /// Represent the safety or hazard standard identifier for
    /// ANSI/NEMA Z535.4-2011.
    /// </summary>
    public const string StandardCode = "SEMIS1";

    /// <summary>
    /// Path to XAML file containing the safety alert symbol for the danger
    /// severity level.
    /// </summary>
    private const string AnsiDangerSafetyAlertSymbolXaml = "Source.SeverityLevel.AnsiDangerSafetyAlertSymbol.xaml";

    /// <summary>
    /// Path to XAML file containing the safety alert symbol for the warning
    /// and caution severity levels.
    /// </summary>
    private const string AnsiWarningAndCautionSafetyAlertSymbolXaml = "Source.SeverityLevel.AnsiWarningAndCautionSafetyAlertSymbol.xaml";

    /// <summary>
    /// Initializes a new instance of the <see cref="AnsiSeverityLevel"/> class.
    /// </summary>
    protected AnsiSeverityLevel()
    { }

    /// <summary>
    /// Gets the caution ANSI/NEMA Z535.4-2007 severity level.
    /// </summary>
    public static HazardSeverityLevel Caution
    {
      // Every read builds a new instance with new brushes and a freshly loaded symbol, so two
      // reads never return the same object and cannot be compared by reference.
      get
      {
        var caution = new AnsiSeverityLevel
                        {
                          Standard = StandardCode,
                          Level = HazardSeverityLevel.CautionLevel,
                          SafetyColorBrush = new SolidColorBrush(SafetyColors.Yellow),
                          ContrastColorBrush = new SolidColorBrush(SafetyColors.Black),
                          SignalWord = HazardSeverityLevel.CreateCautionWordMessage(),
                          SafetyAlertSymbol = AnsiSeverityLevel.GetWarningAndCautionSafetyAlertSymbol()
                        };
        return caution;
      }
    }

    /// <summary>
    /// Gets the danger ANSI/NEMA Z535.4-2007 severity level.
    /// </summary>
    public static HazardSeverityLevel Danger
    {
      get
      {
        var danger = new AnsiSeverityLevel
        {
          Standard = StandardCode,
          Level = HazardSeverityLevel.DangerLevel,
          SafetyColorBrush = new SolidColorBrush(SafetyColors.Red),
          ContrastColorBrush = new SolidColorBrush(SafetyColors.White),
          SignalWord = HazardSeverityLevel.CreateDangerWordMessage(),
          SafetyAlertSymbol = AnsiSeverityLevel.GetDangerSafetyAlertSymbol()
        };
        return danger;
      }
    }

    /// <summary>
    /// Gets the warning ANSI/NEMA Z535.4-2007 severity level.
    /// </summary>
    public static HazardSeverityLevel Warning
    {
      get
      {
        var warning = new AnsiSeverityLevel
        {
          Standard = StandardCode,
          Level = HazardSeverityLevel.WarningLevel,
          SafetyColorBrush = new SolidColorBrush(SafetyColors.Orange),
          ContrastColorBrush = new SolidColorBrush(SafetyColors.Black),
          SignalWord = HazardSeverityLevel.CreateWarningWordMessage(),
          SafetyAlertSymbol = AnsiSeverityLevel.GetWarningAndCautionSafetyAlertSymbol()
        };
        return warning;
      }
    }

    /// <summary>
    /// Gets the list with all levels.
    /// </summary>
    /// <returns>A list with all severity levels.</returns>
    public static IList<HazardSeverityLevel> GetListWithAllLevels()
    {
      // Levels are added from most to least severe, and callers get that order.
      var allLevels = new List<HazardSeverityLevel>();

      allLevels.Add(Danger);
      allLevels.Add(Warning);
      allLevels.Add(Caution);

      return allLevels;
    }

    /// <summary>
    /// Parse a default severity level.
    /// </summary>
    /// <param name="level">A level string (e.g. 'Caution').</param>
    /// <returns>An SeverityLevel</returns>
    public static HazardSeverityLevel Parse(string level)
    {
      if (String.IsNullOrEmpty(level))
      {
        throw new ArgumentException("level is null or empty.", "level");
      }

      // The match is case-sensitive and exact against the base-class constants, so "caution" is
      // rejected.
      switch (level)
      {
        case HazardSeverityLevel.CautionLevel:
          {
            return Caution;
          }

        case HazardSeverityLevel.DangerLevel:
          {
            return Danger;
          }

        case HazardSeverityLevel.WarningLevel:
          {
            return Warning;
          }

        default:
          {
            // Any string other than the three level constants ends here.
            throw new ArgumentOutOfRangeException(String.Format("Unknown level: '{0}'", level));
          }
      }
    }

    private static ImageSource GetDangerSafetyAlertSymbol()
    {
      return AnsiSeverityLevel.GetDrawingImageFromResource(AnsiSeverityLevel.AnsiDangerSafetyAlertSymbolXaml);
    }

    private static DrawingImage GetDrawingImageFromResource(string fileName)
    {
      var symbolXamlStream = ResourceHelper.GetEmbeddedFileFromCallingAssembly(fileName);
      // The cast throws InvalidCastException if the root element of the embedded XAML is not a
      // DrawingImage.
      return (DrawingImage)XamlReader.Load(symbolXamlStream);
    }

    private static ImageSource GetWarningAndCautionSafetyAlertSymbol()
    {
      return AnsiSeverityLevel.GetDrawingImageFromResource(AnsiSeverityLevel.AnsiWarningAndCautionSafetyAlertSymbolXaml);
    }
  }
}
