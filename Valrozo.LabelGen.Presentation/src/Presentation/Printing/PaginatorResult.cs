/*
 * Carries the paginator's counts and derives from them which page kinds are present and the total
 * page count. The constructor requires a page capacity of at least one, and both partial-page
 * counts must be below that capacity. So neither the leftover page nor the incomplete page can
 * hold a full page's worth of labels.
 */
#region

using System.Diagnostics.Contracts;

#endregion

namespace Valrozo.LabelGen.Presentation.Printing
{
    public class PaginatorResult
    {
        public PaginatorResult(int fullPageCapacity, int fullPageCount, int labelsOnIncompletePageCount,
            int labelsOnLeftoverPageCount)
        {
            Contract.Requires(fullPageCapacity >= 1);
            Contract.Requires(fullPageCount >= 0);
            Contract.Requires(labelsOnIncompletePageCount >= 0);
            Contract.Requires(labelsOnIncompletePageCount < fullPageCapacity);
            Contract.Requires(labelsOnLeftoverPageCount >= 0);
            Contract.Requires(labelsOnLeftoverPageCount < fullPageCapacity);

            FullPageCapacity = fullPageCapacity;
            FullPageCount = fullPageCount;
            LabelsOnIncompletePageCount = labelsOnIncompletePageCount;
            LabelsOnLeftoverPageCount = labelsOnLeftoverPageCount;
            HasFullPages = fullPageCount > 0;
            HasIncompletePage = labelsOnIncompletePageCount > 0;
            HasLeftOverPage = labelsOnLeftoverPageCount > 0;
            // For example, 5 leftover labels, 1 full page and 3 labels on the incomplete page give
            // 1 + 1 + 1 = 3 pages. A job that exactly fills two pages from the first cell gives 0
            // + 2 + 0 = 2.
            TotalPageCount = (HasLeftOverPage ? 1 : 0) + FullPageCount + (HasIncompletePage ? 1 : 0);
        }

        public int FullPageCapacity { get; private set; }
        public int FullPageCount { get; private set; }
        public bool HasFullPages { get; private set; }
        public bool HasIncompletePage { get; private set; }
        public bool HasLeftOverPage { get; private set; }
        public int LabelsOnIncompletePageCount { get; private set; }
        public int LabelsOnLeftoverPageCount { get; private set; }
        public int TotalPageCount { get; private set; }
    }
}
