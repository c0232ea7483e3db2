namespace Valrozo.LabelGen
{
    using System.Windows;

    /// <summary>
    /// Text region whose only setup is its boundary; all other settings keep their defaults.
    /// </summary>
    public class ClpProductIdentifiersLayoutPart : TextLayoutPart
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ClpProductIdentifiersLayoutPart"/> class.
        /// </summary>
        public ClpProductIdentifiersLayoutPart(Rect boundary)
        {
            this.Boundary = boundary;
        }
    }
}
