/*
 * Holds a single page's size and the label areas placed on it. The width and height must be
 * positive, and the area sequence must be non-null, non-empty and free of null entries; the
 * sequence is stored as passed.
 */
#region

using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;

#endregion

namespace Valrozo.LabelGen.Presentation.Printing
{
    public class PageLayout
    {
        #region Constructors

        public PageLayout(double pageWidth, double pageHeight, IEnumerable<LabelArea> labelRects)
        {
            // The negated comparison also rejects NaN, because any comparison with NaN is false.
            if (!(pageWidth > default(double))) throw new ArgumentException("pageHeight must be larger than 0");
            if (!(pageHeight > default(double))) throw new ArgumentException("pageWidth must be larger than 0");
            Contract.Requires(labelRects != null, "labelRects is null.");
            Contract.Requires(labelRects.Any(), "labelRects must contain at least one item");
            Contract.ForAll(labelRects, area => area != null);

            PageHeight = pageHeight;
            PageWidth = pageWidth;
            LabelRects = labelRects;
        }

        #endregion

        #region Properties

        public IEnumerable<LabelArea> LabelRects { get; private set; }
        public double PageHeight { get; private set; }
        public double PageWidth { get; private set; }

        #endregion
    }
}
