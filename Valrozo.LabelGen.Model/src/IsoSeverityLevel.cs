/*
 * Supplies the three hazard severity levels under the ISO3864 standard code, each with safety and
 * contrast brushes, a signal word and an alert symbol. Every property read builds a new instance
 * with new brushes and reloads the alert symbol from embedded XAML. Parse maps a level string to
 * one of these properties, and GetListWithAllLevels returns all three.
 */
using System;
using System.Collections.Generic;
using System.Windows.Markup;
using System.Windows.Media;

namespace Valrozo.LabelGen.Model
{
    public class IsoSeverityLevel : HazardSeverityLevel
    {
        public const string StandardCode = "ISO3864";
        private const string IsoSafetyAlertSymbolXaml = "Source.SeverityLevel.IsoSafetyAlertSymbol.xaml";

        /// <summary>
        /// Protected, so instances come only from the static properties or from derived types.
        /// </summary>
        protected IsoSeverityLevel()
        {

        }

        public static HazardSeverityLevel Caution
        {
            get
            {
                // A new object and new brushes are built on every read, so no instance is shared
                // between callers.
                return new IsoSeverityLevel()
                    {
                        Standard = StandardCode,
                        Level = CautionLevel,
                        SafetyColorBrush = new SolidColorBrush(SafetyColors.Yellow),
                        ContrastColorBrush = new SolidColorBrush(SafetyColors.Black),
                        SignalWord = CreateCautionWordMessage(),
                        SafetyAlertSymbol = GetSafetyAlertSymbol()
                    };
            }
        }

        public static HazardSeverityLevel Danger
        {
            get
            {

                return new IsoSeverityLevel()
                    {
                        Standard = StandardCode,
                        Level = DangerLevel,
                        SafetyColorBrush = new SolidColorBrush(SafetyColors.Red),
                        ContrastColorBrush = new SolidColorBrush(SafetyColors.White),
                        SignalWord = CreateDangerWordMessage(),
                        SafetyAlertSymbol = GetSafetyAlertSymbol()
                    };
            }
        }

        public static HazardSeverityLevel Warning
        {
            get
            {
                return new IsoSeverityLevel()
                    {
                        Standard = StandardCode,
                        Level = WarningLevel,
                        SafetyColorBrush = new SolidColorBrush(SafetyColors.Orange),
                        ContrastColorBrush = new SolidColorBrush(SafetyColors.Black),
                        SignalWord = CreateWarningWordMessage(),
                        SafetyAlertSymbol = GetSafetyAlertSymbol()
                    };
            }
        }

        public static IList<HazardSeverityLevel> GetListWithAllLevels()
        {
            // Ordered Danger, Warning, Caution; each entry is a new instance.
            return new List<HazardSeverityLevel>()
            {
                Danger, 
                Warning,
                Caution
            };
        }

        public static HazardSeverityLevel Parse(string level)
        {
            if (string.IsNullOrEmpty(level))
            {
                throw new ArgumentException("level is null or empty.", "level");
            }

            // Matches exactly and case-sensitively against the base class level constants; any
            // other non-empty string falls through to the exception below.
            switch (level)
            {
                case CautionLevel:
                    return Caution;
                case DangerLevel:
                    return Danger;
                case WarningLevel:
                    return Warning;
            }

            throw new ArgumentOutOfRangeException(string.Format("Unknown level: '{0}'", level));
        }

        private static ImageSource GetSafetyAlertSymbol()
        {
            // Parses the embedded XAML resource on every call; the cast throws
            // InvalidCastException if its root element is not a DrawingImage.
            return (DrawingImage)XamlReader.Load(ResourceHelper.GetEmbeddedFileFromCallingAssembly(IsoSafetyAlertSymbolXaml));
        }
    }
}
