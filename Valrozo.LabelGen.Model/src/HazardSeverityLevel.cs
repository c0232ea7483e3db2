namespace Valrozo.LabelGen.Model
{
  using System.ComponentModel;
  using System.Diagnostics.CodeAnalysis;
  using System.Windows.Media;

  /// <summary>
  /// Define a HazardSeverityLevel level. The semantics can differ from different standards e.g.
  /// ANSI/NEMA Z535.4-2007 which is mandatory on the American continent vs CEN standards
  /// that also include EN0572.x and recently ISO harmonized GHS.
  /// </summary>
  [TypeConverter(typeof(HazardSeverityLevelConvertor))]
  [SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1650:ElementDocumentationMustBeSpelledCorrectly", Justification = "Reviewed.")]
  public class HazardSeverityLevel
  {
    /// <summary>
    /// Default string for caution level.
    /// </summary>
    public const string CautionLevel = "Caution";

    /// <summary>
    /// Default string for dangerous level.
    /// </summary>
    public const string DangerLevel = "Danger";

    /// <summary>
    /// Default string for warning level.
    /// </summary>
    public const string WarningLevel = "Warning";

    /// <summary>
    /// Initializes a new instance of the <see cref="HazardSeverityLevel"/> class.
    /// </summary>
    protected HazardSeverityLevel()
    {
    }

    /// <summary>
    /// Gets the contrast color as a <see cref="SolidColorBrush"/>. Color is where the background
    /// layer color contrasts with the content highlighted.
    /// </summary>
    public SolidColorBrush ContrastColorBrush { get; protected set; }

    /// <summary>
    /// Gets the severity level as a string.
    /// </summary>
    public string Level { get; protected set; }

    /// <summary>
    /// Gets the safety alert symbol image source which can be an bitmap or a drawing (vector) image file.
    /// </summary>
    public ImageSource SafetyAlertSymbol { get; protected set; }

    /// <summary>
    /// Gets the safety highlight color as a <see cref="SolidColorBrush"/>. Color is the background safety color.
    /// </summary>
    public SolidColorBrush SafetyColorBrush { get; protected set; }

    /// <summary>
    /// Gets the signal word as a <see cref="TranslatableText"/>.
    /// </summary>
    public TranslatableText SignalWord { get; protected set; }

    /// <summary>
    /// Gets the standard code or name of the standard, which the level is
    /// defined for.
    /// </summary>
    public string Standard { get; protected set; }

    /// <summary>
    /// Create a default message for 'Caution'.
    /// </summary>
    /// <returns>Return the translatable text for 'Caution'.</returns>
    protected static TranslatableText CreateCautionWordMessage()
    {
      // Every call builds a new TranslatableText, so each level instance owns its own signal word.
      var cautionWordMessage = new TranslatableText
      {
        ArabicText = "انتبه",
        DanischText = "FORSIGTIG",
        DutchText = "VOORZICHTIG",
        EnglishText = "CAUTION",
        FinnishText = "HUOMIO",
        FrenchText = "ATTENTION",
        GermanText = "VORSICHT",
        GreekText = "ΠPOΣOXH",
        ItalianText = "ATTENZIONE",
        NorwegianText = "FORSIKTIG",
        PortugueseText = "CUIDADO",
        RussianText = "BHИMAHИE",
        SpanishText = "ATENCIÓN",
        SwedishText = "OBSERVER",
        TurkishText = "DİKKAT"
      };

      return cautionWordMessage;
    }

    /// <summary>
    /// Create a default message for 'Dangerous'.
    /// </summary>
    /// <returns>Return the translatable text for 'Dangerous'.</returns>
    protected static TranslatableText CreateDangerWordMessage()
    {
      // A new instance per call, as with the caution word.
      var dangerWordMessage = new TranslatableText
      {
        ArabicText = "خطر",
        DanischText = "FARE",
        DutchText = "GEVAAR",
        EnglishText = "DANGER",
        FinnishText = "VAARA",
        FrenchText = "DANGER",
        GermanText = "GEFAHR",
        GreekText = "KINΔYNOΣ",
        ItalianText = "PERICOLO",
        NorwegianText = "FARE",
        PortugueseText = "PERIGRO",
        RussianText = "OПACHO",
        SpanishText = "PELIGRO",
        SwedishText = "FARA",
        TurkishText = "TEHLIKE"
      };

      return dangerWordMessage;
    }

    /// <summary>
    /// Create a default message for 'Warning'.
    /// </summary>
    /// <returns>Return the translatable text for 'Warning'.</returns>
    protected static TranslatableText CreateWarningWordMessage()
    {
      // A new instance per call, as with the caution word.
      var warningWordMessage = new TranslatableText
      {
        ArabicText = "تحذير",
        DanischText = "ADVARSEL",
        DutchText = "WAARSCHUWING",
        EnglishText = "WARNING",
        FinnishText = "VAROITUS",
        FrenchText = "AVERTISSEMENT",
        GermanText = "WARNUNG",
        GreekText = "ΠPOEIΔOΠOIHAΣH",
        ItalianText = "AVVERTENZA",
        NorwegianText = "ADVARSEL",
        PortugueseText = "ATENÇÃO",
        RussianText = "OCTOPЖHO",
        SpanishText = "ADVERTENCIA",
        SwedishText = "VARNING",
        TurkishText = "UYARI"
      };

      return warningWordMessage;
    }
  }
}
