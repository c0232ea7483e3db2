/*
 * Stores a length in metres and shows it in another unit through a replaceable ILengthConvertor.
 * Only ValueInMeters is stored, and the converted value and the abbreviation are computed on each
 * read. Changing the convertor therefore never changes the stored length.
 */
using System;

namespace Valrozo.LabelGen.Model
{
    public class Length
    {
        private ILengthConvertor convertor;

        /// <summary>
        /// The parameterless and single-argument constructors fall back to 0 metres and the metre
        /// convertor.
        /// </summary>
        public Length() : this(new MetreMeasureUnitConvertor())
        {

        }

        public Length(ILengthConvertor convertor) : this(0.0, convertor)
        {

        }

        public Length(double metres) : this(metres, new MetreMeasureUnitConvertor())
        {

        }

        public Length(double metres, ILengthConvertor convertor)
        {
            if (convertor == null)
            {
                throw new ArgumentNullException("convertor", "convertor is null.");
            }

            this.SetConvertor(convertor);
            ValueInMeters = metres;
        }

        public string CurrentUnitAbbreviation
        {
            get
            {
                return convertor.UnitAbbreviation;
            }
        }

        public double ValueInConvertorUnit
        {
            get
            {
                return convertor.ConvertFromMetres(ValueInMeters);
            }
            // Writes are converted back to metres: with the millimetre convertor, assigning 25
            // stores 0.025.
            set
            {
                ValueInMeters = convertor.ConvertToMetres(value);
            }
        }

        public double ValueInMeters
        {
            get;
            set;
        }

        public Length ConvertTo(ILengthConvertor convertor)
        {
            if (convertor == null)
            {
                throw new ArgumentNullException("convertor", "convertor is null.");
            }

            // Returns a separate Length with the same metres; this instance keeps its own
            // convertor.
            return new Length(ValueInMeters, convertor);
        }

        public void SetConvertor(ILengthConvertor convertor)
        {
            if (convertor == null)
            {
                throw new ArgumentNullException("convertor", "convertor is null.");
            }

            this.convertor = convertor;
        }
    }
}
