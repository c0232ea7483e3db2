namespace Valrozo.LabelGen
{
    using System.Windows;

    /// <summary>
    /// Text region whose only setup is its boundary; all other settings keep their defaults.
    /// </summary>
    public class ClpNominalQuantityLayoutPart : TextLayoutPart
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ClpNominalQuantityLayoutPart"/> class.
        /// </summary>
        public ClpNominalQuantityLayoutPart(Rect boundary)
        {
            this.Boundary = boundary;
        }
    }
}
