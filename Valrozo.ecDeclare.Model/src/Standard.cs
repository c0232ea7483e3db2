namespace Valrozo.ecDeclare.Model
{
    /// <summary>
    /// Class used to contain the details of a Harmonized Standard.
    /// </summary>
    public class Standard : DocumentBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Standard" /> class.
        /// </summary>
        /// <param name="titleNumber">
        /// Number or reference of the title of standard.
        /// </param>
        /// <param name="titleText">
        /// Standard title text.
        /// </param>
        /// <param name="publicationNumber">
        /// Publication number of the standard.
        /// </param>
        public Standard(
            TranslatableText titleNumber = null,
            TranslatableText titleText = null,
            TranslatableText publicationNumber = null)
            : base(titleNumber, titleText, publicationNumber)
        {
        }

        /// <summary>
        /// Creates a deep copy of itself.
        /// </summary>
        /// <returns>
        /// A deep copy of itself.
        /// </returns>
        public Standard Clone()
        {
            // The parameterless constructor creates empty texts and a new Id. CopyTo then replaces
            // the texts, so the copy shares no text instances with this one but has a different
            // Id.
            var result = new Standard();
            this.CopyTo(result);
            return result;
        }
    }
}
