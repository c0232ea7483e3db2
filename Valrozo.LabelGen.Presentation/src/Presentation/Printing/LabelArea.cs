/*
 * Describes one label cell on a page: its outer rectangle, the padded inner rectangle inside it,
 * and whether the cell is printed, skipped or left empty. The constructor requires the inner
 * rectangle to lie within the outer one.
 */
#region

using System.Diagnostics.Contracts;
using System.Windows;

#endregion

namespace Valrozo.LabelGen.Presentation.Printing
{
    public class LabelArea
    {
        public LabelArea(Rect outerBounds, Rect innerBounds, LabelAreaType type)
        {
            Contract.Requires(outerBounds.Contains(innerBounds),
                "Read the documentation to figure out why this contract holds");

            InnerBounds = innerBounds;
            OuterBounds = outerBounds;
            Type = type;
        }

        #region Properties

        public Rect InnerBounds { get; private set; }
        public Rect OuterBounds { get; private set; }
        public LabelAreaType Type { get; private set; }

        #endregion
    }
}
