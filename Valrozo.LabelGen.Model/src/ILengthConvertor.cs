namespace Valrozo.LabelGen.Model
{
    /// <summary>
    /// The LengthConvertor interface.
    /// </summary>
    public interface ILengthConvertor
    {
        /// <summary>
        /// Gets the unit abbreviation.
        /// </summary>
        string UnitAbbreviation { get; }

        /// <summary>
        /// The convert from metres.
        /// </summary>
        /// <param name="metres">
        /// The metres.
        /// </param>
        /// <returns>
        /// The <see cref="double"/>.
        /// </returns>
        double ConvertFromMetres(double metres);

        /// <summary>
        /// The convert to metres.
        /// </summary>
        /// <param name="convertedValue">
        /// The converted value.
        /// </param>
        /// <returns>
        /// The <see cref="double"/>.
        /// </returns>
        double ConvertToMetres(double convertedValue);
    }
}
