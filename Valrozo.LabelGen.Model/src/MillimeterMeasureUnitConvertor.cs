/*
 * Converts between metres and millimetres with a factor of 1000, under the abbreviation "mm".
 */
namespace Valrozo.LabelGen.Model
{
    public class MillimeterMeasureUnitConvertor : ILengthConvertor
    {
        private const double ConversionMultiplier = 1000.0;

        private const string StrUnitAbbreviation = "mm";

        public string UnitAbbreviation
        {
            get
            {
                return StrUnitAbbreviation;
            }
        }

        public double ConvertFromMetres(double metres)
        {
            // 0.2 m becomes 200 mm; ConvertToMetres divides, so 350 mm becomes 0.35 m.
            return metres * ConversionMultiplier;
        }

        public double ConvertToMetres(double convertedValue)
        {
            return convertedValue / ConversionMultiplier;
        }
    }
}
