namespace Valrozo.Infrastructure
{
    using System;

    /// <summary>
    /// A <see cref="XamlDocumentConvertorBase{TConvertedValue}"/> implementation that may convert the <see cref="XamlDocumentConvertorBase{TConvertedValue}.ConvertedValue"/> to a small text containing a few first and last words excluding formatting.
    /// </summary>
    public class XamlDocumentToTitleConvertor : XamlDocumentToFlatTextConvertor
    {
        /// <summary>
        /// Overridden. Executes teardown.
        /// </summary>
        protected override void Teardown()
        {
            // The base sets ConvertedValue to the flat text, which has one line per paragraph.
            base.Teardown();

            // Remove a prepending and a trailing space
            var strippedWhiteSpace = StripInsignificantWhiteSpace(ConvertedValue);

            // Perform shortening
            if (!string.IsNullOrEmpty(strippedWhiteSpace))
            {
                this.ConvertedValue = this.ShortenString(strippedWhiteSpace, 4, 4);
            }
        }

        /// <summary>
        /// Returns a new string where inner words are replaced with an elipsis token.
        /// </summary>
        /// <param name="value">The value to shorten.</param>
        /// <param name="wordsLeft">The amount of words to keep on the left-hand side.</param>
        /// <param name="wordsRight">The amount of words to keep on the right-hand side.</param>
        /// <exception cref="ArgumentException"><paramref name="value"/> is null or empty.</exception>
        /// <exception cref="ArgumentOutOfRangeException"><paramref name="wordsLeft"/> is less than 1.</exception>
        /// <exception cref="ArgumentOutOfRangeException"><paramref name="wordsRight"/> is less than 1.</exception>
        /// <returns>A shortened string.</returns>
        private string ShortenString(string value, int wordsLeft, int wordsRight)
        {
            if (string.IsNullOrEmpty(value))
            {
                throw new System.ArgumentException("value is null or empty.", "value");
            }
            if (wordsLeft < 1)
            {
                throw new System.ArgumentOutOfRangeException("wordsLeft", "wordsLeft must be 1 or more");
            }
            if (wordsRight < 1)
            {
                throw new System.ArgumentOutOfRangeException("wordsRight", "wordsRight must be 1 or more");
            }
            const string Ellipsis = "[...]";

            // Split the string into words
            var words = value.Split(new char[0]);
            // The extra slot holds the ellipsis. With 4 and 4, text of 9 words or fewer is
            // returned unchanged.
            var maxWords = wordsLeft + wordsRight + 1;

            // Merge both parts of the string with an elipsis token in between
            if (words.Length > maxWords)
            {
                var selectedWords = new string[maxWords];
                for (var i = 0; i < wordsLeft; i++)
                {
                    selectedWords[i] = words[i];
                }
                selectedWords[wordsLeft] = Ellipsis;
                for (var i = 0; i < wordsRight; i++)
                {
                    // Takes the last wordsRight words in order. For 12 words and 4 on the right,
                    // these are words[8] to words[11].
                    selectedWords[wordsLeft + 1 + i] = words[words.Length - wordsRight + i];
                }

                return string.Join(" ", selectedWords);
            }
            // Short text keeps its original spacing, while shortened text is rejoined with single
            // spaces.
            return value;
        }
    }
}
