namespace Valrozo.Infrastructure
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Provides method to convert integer values to an alpabetic equivalents.
    /// </summary>
    public static class IntegerAlphaConvertor
    {
        /// <summary>
        /// The value that represents the base value of the numering system that is used.
        /// </summary>
        private const int BaseValue = 26;

        /// <summary>
        /// Converts an integer to its alphabetic equivalent in lower case.
        /// </summary>
        /// <param name="value">The integer value to convert.</param>
        /// <returns>The alpabetic equivalent of the specified integer in lower case.</returns>
        public static string IntegerToLowerAlpha(int value)
        {
            return IntegerToUpperAlpha(value).ToLower();
        }

        /// <summary>
        /// Converts an integer to its alphabetic equivalent in upper case.
        /// </summary>
        /// <param name="value">The integer value to convert.</param>
        /// <exception cref="ArgumentOutOfRangeException">value is less than 1.</exception>
        /// <returns>The alpabetic equivalent of the specified integer in upper case.</returns>
        public static string IntegerToUpperAlpha(int value)
        {
            if (value < 1)
            {
                // The exception reports "remainder" as the parameter name.
                throw new ArgumentOutOfRangeException ("remainder", "value must be a positive value");
            }
            // This is the highest base-26 power not above value. For 27 the ratio is about 1.01,
            // giving 1.
            var maxPower = (int)Math.Floor(Math.Log10(value) / Math.Log10(BaseValue));
            var values = new List<int>(maxPower);

            // Get the remainder values
            for (var power = maxPower; power >= 0; power--)
            {
                var divider = (int)Math.Pow(BaseValue, power);
                // Plain base-26 digits, most significant first. 27 gives [1, 1], which becomes
                // "AA".
                var remainder = value / divider;
                value -= remainder * divider;

                values.Add(remainder);
            }

            // Set exceptions
            for (var i = values.Count - 1; i >= 0; i--)
            {
                // The letters have no zero, so a zero digit borrows 26 from the digit to its left.
                // 26 gives [1, 0], which becomes [0, 26].
                if (values[i] <= 0 && i > 0)
                {
                    values[i - 1] = values[i - 1] - 1;
                    values[i] = values[i] + BaseValue;
                }
            }

            // Remove the leading nulls in the remainder list
            values.Remove(0);

            // Convert to chars
            var result = string.Empty;
            foreach (var i in values)
            {
                // Adding 64 maps 1 to 'A' and 26 to 'Z'.
                result += (char)(i + 64);
            }

            return result;
        }
    }
}
