/*
 * Identity convertor for metres: values pass through unchanged in both directions, and the
 * abbreviation is "m".
 */
namespace Valrozo.LabelGen.Model
{
    public class MetreMeasureUnitConvertor : ILengthConvertor
    {
        private const string UnitAbbreviationString = "m";

        public string UnitAbbreviation
        {
            get { return UnitAbbreviationString; }
        }

        public double ConvertFromMetres(double metres)
        {
            return metres;
        }

        public double ConvertToMetres(double convertedValue)
        {
            return convertedValue;
        }
    }
}
