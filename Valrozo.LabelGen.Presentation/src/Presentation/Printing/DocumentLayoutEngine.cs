/*
 * Turns a print job into a document layout. A Paginator splits the label count into a partly used
 * first page, a run of identical full pages and a partial last page. The page layout engine then
 * builds one page layout for each of those parts that is present. Both helpers are built from the
 * same page configuration, so the paginator's grid and the page layouts agree on columns and rows.
 */
#region

using System.Diagnostics.Contracts;
using Valrozo.LabelGen.Model;

#endregion

namespace Valrozo.LabelGen.Presentation.Printing
{
    public class DocumentLayoutEngine
    {
        #region Fields

        readonly Paginator pageDivider;
        readonly PageLayoutEngine pageLayoutEngine;

        #endregion

        #region Constructors

        public DocumentLayoutEngine(PrintPageConfiguration pageConfiguration)
        {
            Contract.Requires(pageConfiguration != null, "printPageConfiguration is null.");

            pageLayoutEngine = new PageLayoutEngine(pageConfiguration);
            pageDivider = new Paginator(pageConfiguration.NumberOfColumns, pageConfiguration.NumberOfRows);
        }

        #endregion

        #region Methods

        public DocumentLayout GetLayout(int quantity = 1, int startAtColumn = 1, int startAtRow = 1)
        {
            var result = pageDivider.Divide(startAtColumn, startAtRow, quantity);
            // Only the parts the paginator reports get a section, so the array holds one to three
            // entries. For example, a 3×4 page starting at column 2, row 3 with 20 labels gives 5
            // leftover labels, one full page and 3 incomplete, which is three sections.
            var sectionsCount = (result.HasLeftOverPage ? 1 : 0)
                                + (result.HasFullPages ? 1 : 0) + (result.HasIncompletePage ? 1 : 0);
            var sections = new DocumentSection[sectionsCount];
            var index = 0;

            if (result.HasLeftOverPage)
            {
                // Only the leftover page keeps the requested start cell; the later pages rely on
                // the optional defaults and start at the first cell.
                sections[index] = new DocumentSection(
                    pageLayoutEngine.GetLayout(result.LabelsOnLeftoverPageCount, startAtColumn, startAtRow), 1);
                index++;
            }

            if (result.HasFullPages)
            {
                sections[index] = new DocumentSection(
                    pageLayoutEngine.GetLayout(result.FullPageCapacity), result.FullPageCount);
                index++;
            }

            if (result.HasIncompletePage)
                sections[index] = new DocumentSection(
                    pageLayoutEngine.GetLayout(result.LabelsOnIncompletePageCount), 1);

            return new DocumentLayout(sections);
        }

        #endregion
    }
}
