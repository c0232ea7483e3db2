/*
 * Pairs one page layout with the number of times it is printed; a null layout or a count below one
 * is rejected at construction.
 */
#region

using System.Diagnostics.Contracts;

#endregion

namespace Valrozo.LabelGen.Presentation.Printing
{
    public class DocumentSection
    {
        public DocumentSection(PageLayout layout, int quantity)
        {
            Contract.Requires(layout != null, "layout is null.");
            Contract.Requires(quantity > 0, "quantity must be larger than 0");

            Quantity = quantity;
            Layout = layout;
        }

        public PageLayout Layout { get; private set; }
        public int Quantity { get; private set; }
    }
}
