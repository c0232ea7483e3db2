using System;


namespace Valrozo.LabelGen.Model
{
    /// <summary>
    /// Measure unit in pixels
    /// </summary>
    public class PixelsMeasureUnitConvertor : ILengthConvertor
    {

        #region Internal Fields


        /// <summary>
        /// Default of 96 pixels per inch, the WPF device-independent unit.
        /// </summary>
        private const double DefaultResolutionMultiplier = 96;

        private const double InchConversionMultiplier = 0.0254;  // Exact number of metres in one inch

        private const string StrUnitAbbreviation = "px";

        private double resolution;
        #endregion Internal Fields
        #region Internal Constructors

        /// <summary>
        ///     Initializes a new instance of the<see cref="PixelsMeasureUnitConvertor"/> class.
        /// </summary>
        public PixelsMeasureUnitConvertor()
        {
            this.resolution = DefaultResolutionMultiplier;
        }

        #endregion Internal Constructors


        #region ILengthConvertor Members

        /// <summary>
        ///     Gets or sets the resolution of conversion in pixels per inch.
        /// </summary>
        /// <value>Resolution of conversion in pixels per inch.</value>
        public double Resolution
        {
            get
            {
                return this.resolution;
            }
            set
            {
                // Zero or negative values are silently ignored, keeping the old resolution, which
                // also prevents division by zero.
                if (value > 0)
                {
                    this.resolution = value;
                }
            }
        }

        /// <summary>
        ///     Gets the abbreviation for this custom measure unit.
        /// </summary>
        /// <value>The abbreviation for this custom measure unit.</value>
        public string UnitAbbreviation
        {
            get
            {
                return StrUnitAbbreviation;
            }
        }

        /// <summary>
        ///     Converts a value in metres to pixels with the required resolution.
        /// </summary>
        /// <param name="metres">
        ///     value in metres
        /// </param>
        /// <returns>
        ///     Converted value
        /// </returns>
        public double ConvertFromMetres(double metres)
        {
            // Metres to inches, then times pixels per inch; 0.01 m at 96 is 0.01/0.0254*96 =
            // 37.7953 px, rounded to 4 places.
            return Math.Round((metres / InchConversionMultiplier) * this.Resolution, 4);
        }

        /// <summary>
        ///     Converts a value in pixels to metres with the required resolution.
        /// </summary>
        /// <param name="convertedValue">
        ///     value in pixels
        /// </param>
        /// <returns>
        ///     Original value
        /// </returns>
        public double ConvertToMetres(double convertedValue)
        {
            // Inverse of ConvertFromMetres; 37.7953 px at 96 gives about 0.01 m. The result is
            // not rounded, so small values keep their size.
            return (convertedValue / this.Resolution) * InchConversionMultiplier;
        }
        #endregion
    }
}
