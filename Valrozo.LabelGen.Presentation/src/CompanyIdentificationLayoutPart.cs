namespace Valrozo.LabelGen
{
    using System.Windows;

    /// <summary>
    /// Text region whose only setup is its boundary; all other settings keep their defaults.
    /// </summary>
    public class CompanyIdentificationLayoutPart : TextLayoutPart
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CompanyIdentificationLayoutPart"/> class.
        /// </summary>
        public CompanyIdentificationLayoutPart(Rect boundary)
        {
            this.Boundary = boundary;
        }
    }
}
