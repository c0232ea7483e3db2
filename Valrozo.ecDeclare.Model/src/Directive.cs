namespace Valrozo.ecDeclare.Model
{
    /// <summary>
    /// Class used to contain the details of a directive document.
    /// </summary>
    public class Directive : DocumentBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Directive" /> class.
        /// </summary>
        /// <param name="titleNumber"> Title number in the directives database.</param>
        /// <param name="titleText"> Title Document Text of the directive.</param>
        /// <param name="publicationNumber"> Publication number in the directives database.</param>
        public Directive(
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
        public Directive Clone()
        {
            // The copy has a fresh Id and cloned texts, with no text instances shared with this
            // directive.
            var result = new Directive();
            this.CopyTo(result);
            return result;
        }
    }
}
