namespace Valrozo.LabelGen.Model
{
    /// <summary>
    /// The centimeter measure unit convertor.
    /// </summary>
    public class CentimeterMeasureUnitConvertor : ILengthConvertor
    {
        /// <summary>
        /// The conversion multiplier.
        /// </summary>
        private const double ConversionMultiplier = 100;

        /// <summary>
        /// The str unit abbreviation.
        /// </summary>
        private const string StrUnitAbbreviation = "cm";

        /// <summary>
        /// Gets the unit abbreviation.
        /// </summary>
        public string UnitAbbreviation
        {
            get { return StrUnitAbbreviation; }
        }

        /// <summary>
        /// The convert from metres.
        /// </summary>
        /// <param name="metres">
        /// The metres.
        /// </param>
        /// <returns>
        /// The <see cref="double"/>.
        /// </returns>
        public double ConvertFromMetres(double metres)
        {
            // 1 m is 100 cm, e.g. 0.25 m gives 25 cm. Unlike the pixel convertor, the result is
            // not rounded.
            return metres * ConversionMultiplier;
        }

        /// <summary>
        /// The convert to metres.
        /// </summary>
        /// <param name="convertedValue">
        /// The converted value.
        /// </param>
        /// <returns>
        /// The <see cref="double"/>.
        /// </returns>
        public double ConvertToMetres(double convertedValue)
        {
            // Inverse of ConvertFromMetres, e.g. 25 cm gives 0.25 m.
            return convertedValue / ConversionMultiplier;
        }
    }
}
