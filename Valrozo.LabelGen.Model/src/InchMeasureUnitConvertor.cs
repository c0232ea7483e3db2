using System;

namespace Valrozo.LabelGen.Model
{
    /// <summary>
    ///   Represents the a data convertor that convert the length data based on the inch measure unit.</summary>
    public class InchMeasureUnitConvertor : ILengthConvertor
    {

        /// <summary>
        ///   The conversion multiplier
        /// </summary>
        private const double ConversionMultiplier = 0.0254;

        /// <summary>
        ///   The internal abbreviation string of the unit represented by this convertor object.
        /// </summary>
        private const string UnitAbbreviationString = "inch";

        /// <summary>
        ///   Gets the abbreviation of the measure unit. i.e. For millimeter, abbreviation should be mm.
        /// </summary>
        /// <value>
        ///   The abbreviation of the measure unit.
        /// </value>
        public string UnitAbbreviation
        {
            // The abbreviation is the full word "inch", not "in".
            get { return UnitAbbreviationString; }
        }       

        /// <summary>
        ///   Converts from metres.
        /// </summary>
        /// <param name="metres"> 
        ///   The metres value.</param>
        /// <returns> 
        ///   The convert result.</returns>
        public double ConvertFromMetres(double metres)
        {
           // One inch is exactly 0.0254 m. The result is rounded to 4 decimals using Math.Round's
           // default to-even midpoint rule. For example, 0.1 m gives 3.93700787, which rounds to
           // 3.937 inch.
           return Math.Round(metres / ConversionMultiplier, 4);
        }

        /// <summary>
        ///   Converts to metres.
        /// </summary>
        /// <param name="convertedValue">
        ///   The converted value.
        /// </param>
        /// <returns> 
        ///   The convert result.
        /// </returns>
        public double ConvertToMetres(double convertedValue)
        {
            // Rounding to 4 decimals in metres keeps 0.1 mm resolution. For example, 1 inch gives
            // 0.0254 m, while 0.001 inch gives 0.0000254, which rounds to 0. Inputs below about
            // 0.002 inch therefore become 0.
            return Math.Round(convertedValue * ConversionMultiplier, 4);
        }
    }
}
