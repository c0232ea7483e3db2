namespace Valrozo.LabelGen.Model
{
    using System;
    using System.Diagnostics.Contracts;

    /// <summary>
    /// The device independent pixels measure unit convertor.
    /// </summary>
    public class DeviceIndependentPixelsMeasureUnitConvertor : ILengthConvertor
    {
        /// <summary>
        /// The dip multiplier.
        /// </summary>
        private const double DipMultiplier = 96;

        /// <summary>
        /// The inch conversion multiplier.
        /// </summary>
        private const double InchConversionMultiplier = 0.0254;

        /// <summary>
        /// The str unit abbreviation.
        /// </summary>
        private const string StrUnitAbbreviation = "dip";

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
        [Pure]
        public double ConvertFromMetres(double metres)
        {
            // One inch is 0.0254 m and one device-independent pixel is 1/96 inch, so 0.0254 m
            // gives 96 dip. Rounding uses four places and Math.Round's default midpoint-to-even
            // rule, e.g. 0.01 m gives 37.7953.
            return Math.Round(metres / InchConversionMultiplier * DipMultiplier, 4);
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
        [Pure]
        public double ConvertToMetres(double convertedValue)
        {
            // The result is not rounded, so small values such as a printer's margins keep their
            // size.
            return convertedValue / DipMultiplier * InchConversionMultiplier;
        }
    }
}
