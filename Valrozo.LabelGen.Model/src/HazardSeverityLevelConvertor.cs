/*
 * Turns a stored "Standard.Level" string back into a severity level. The text is split at its last
 * dot, and the part before it chooses whether IsoSeverityLevel or AnsiSeverityLevel parses the
 * part after it. Values that are not strings go to the base TypeConverter.
 */
namespace Valrozo.LabelGen.Model
{
    using System;
    using System.ComponentModel;
    using System.Globalization;

    /// <summary>
    /// Converts "Standard.Level", as the label writer stores it (e.g. "ISO3864.Warning"), to the
    /// <see cref="HazardSeverityLevel"/> of that standard.
    /// </summary>
    public class HazardSeverityLevelConvertor : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            var text = value as string;
            if (text == null)
            {
                return base.ConvertFrom(context, culture, value);
            }

            // The last dot is used, so only the final segment is the level. For "ISO3864.Warning"
            // the separator is 7, the standard is "ISO3864" and the level is "Warning".
            int separator = text.LastIndexOf('.');
            // With no dot the separator is -1, the standard is empty and the whole text becomes
            // the level.
            string standard = separator < 0 ? string.Empty : text.Substring(0, separator);
            string level = text.Substring(separator + 1);
            switch (standard)
            {
                case IsoSeverityLevel.StandardCode:
                    return IsoSeverityLevel.Parse(level);
                case AnsiSeverityLevel.StandardCode:
                    return AnsiSeverityLevel.Parse(level);
                // Any standard that matches neither code ends here.
                default:
                    throw new ArgumentOutOfRangeException(string.Format("Unknown standard: '{0}'", standard));
            }
        }
    }
}
