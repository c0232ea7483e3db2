namespace Valrozo.LabelGen
{
    using System.Windows;

    /// <summary>
    /// Text region whose only setup is its boundary; all other settings keep their defaults.
    /// </summary>
    public class ClpSupplierInfoLayoutPart : TextLayoutPart
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ClpSupplierInfoLayoutPart"/> class.
        /// </summary>
        public ClpSupplierInfoLayoutPart(Rect boundary)
        {
            this.Boundary = boundary;
        }
    }
}
