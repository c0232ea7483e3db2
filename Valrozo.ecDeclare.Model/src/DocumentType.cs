namespace Valrozo.ecDeclare.Model
{
    /// <summary>
    /// A type of document.
    /// </summary>
    public enum DocumentType
    {
        /// <summary>
        /// A Directive.
        /// </summary>
        Directive, 

        /// <summary>
        /// A Standard.
        /// </summary>
        Standard, 

        /// <summary>
        /// A Specification.
        /// </summary>
        Specification
    }
}
