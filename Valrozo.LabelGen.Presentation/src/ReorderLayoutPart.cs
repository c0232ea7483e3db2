namespace Valrozo.LabelGen
{
    using System.Windows;

    /// <summary>
    /// Text region whose only setup is its boundary; all other settings keep their defaults.
    /// </summary>
    public class ReorderLayoutPart : TextLayoutPart
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReorderLayoutPart"/> class.
        /// </summary>
        public ReorderLayoutPart(Rect boundary)
        {
            this.Boundary = boundary;
        }
    }
}
