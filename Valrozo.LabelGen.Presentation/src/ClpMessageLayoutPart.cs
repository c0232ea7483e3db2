namespace Valrozo.LabelGen
{
    using System.Windows;

    /// <summary>
    /// Text region whose only setup is its boundary; all other settings keep their defaults.
    /// </summary>
    public class ClpMessageLayoutPart : TextLayoutPart
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ClpMessageLayoutPart"/> class.
        /// </summary>
        public ClpMessageLayoutPart(Rect boundary)
        {
            this.Boundary = boundary;
        }
    }
}
