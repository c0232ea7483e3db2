/*
 * A document reference whose optional title number, title text and publication number are all
 * handed to DocumentBase.
 */
namespace Valrozo.ecDeclare.Model
{
    public class Specification : DocumentBase
    {
        public Specification(TranslatableText titleNumber = null, TranslatableText titleText = null, TranslatableText publicationNumber = null)
            : base(titleNumber, titleText, publicationNumber)
        {
        }

        /// <summary>
        /// Creates an instance with every argument left null, then lets the base CopyTo fill it
        /// from this one.
        /// </summary>
        public Specification Clone()
        {
            var specification = new Specification();
            CopyTo(specification);
            return specification;
        }
    }
}
