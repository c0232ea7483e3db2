namespace Valrozo.Infrastructure
{
    using System;
    using System.Text;

    /// <summary>
    /// Provides method to convert integer values to roman numerals.
    /// </summary>
    public static class IntegerRomanConvertor
    {
        private static readonly int[] Values = { 1000, 900, 500, 400, 100, 90, 50, 40, 10, 9, 5, 4, 1 };

        private static readonly string[] Numerals = { "M", "CM", "D", "CD", "C", "XC", "L", "XL", "X", "IX", "V", "IV", "I" };

        /// <summary>
        /// Converts an integer to its roman numeral in lower case.
        /// </summary>
        /// <param name="value">The integer value to convert.</param>
        /// <returns>The roman numeral of the specified integer in lower case.</returns>
        public static string IntegerToLowerRoman(int value)
        {
            return IntegerToUpperRoman(value).ToLower();
        }

        /// <summary>
        /// Converts an integer to its roman numeral in upper case.
        /// </summary>
        /// <param name="value">The integer value to convert.</param>
        /// <exception cref="ArgumentOutOfRangeException">value is less than 1.</exception>
        /// <returns>The roman numeral of the specified integer in upper case.</returns>
        public static string IntegerToUpperRoman(int value)
        {
            if (value < 1)
            {
                throw new ArgumentOutOfRangeException("value", "value must be a positive value");
            }

            var result = new StringBuilder();
            for (var i = 0; i < Values.Length; i++)
            {
                while (value >= Values[i])
                {
                    result.Append(Numerals[i]);
                    value -= Values[i];
                }
            }

            return result.ToString();
        }
    }
}
