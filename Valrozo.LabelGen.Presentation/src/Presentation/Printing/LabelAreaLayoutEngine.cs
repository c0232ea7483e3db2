/*
 * Computes where a label cell sits on the page. Every length in the page configuration is
 * converted from its metre value by a converter shared across instances. A position is the left or
 * top page margin plus one label size and one gap for each earlier column or row. The outer
 * rectangle is that position with the label's size, and the inner rectangle is the outer one
 * shrunk by the four label paddings.
 */
#region

using System.Diagnostics.Contracts;
using System.Windows;
using Valrozo.LabelGen.Model;

#endregion

namespace Valrozo.LabelGen.Presentation.Printing
{
    public class LabelAreaLayoutEngine
    {
        #region Fields

        /// <summary>
        /// Created once in the static constructor and shared by every instance of the engine.
        /// </summary>
        static readonly DeviceIndependentPixelsMeasureUnitConvertor dipConverter;
        readonly PrintPageConfiguration pageConfiguration;

        #endregion

        static LabelAreaLayoutEngine()
        {
            dipConverter = new DeviceIndependentPixelsMeasureUnitConvertor();
        }

        #region Constructors

        public LabelAreaLayoutEngine(PrintPageConfiguration pageConfiguration)
        {
            Contract.Requires(pageConfiguration != null, "layoutSettings is null.");

            this.pageConfiguration = pageConfiguration;
        }

        #endregion

        #region Methods

        public LabelArea GetArea(LabelPosition currentPosition, LabelAreaType type)
        {
            Contract.Requires(currentPosition != null, "currentPosition is null.");

            // Outer and inner bounds are computed from the same position, so the inner rectangle
            // is derived from the outer one; LabelArea then checks that the paddings keep it
            // inside.
            var outerBounds = GetOuterBounds(currentPosition);
            var innerBounds = GetInnerBounds(currentPosition);
            var area = new LabelArea(outerBounds, innerBounds, type);

            return area;
        }

        #endregion

        #region Helpers

        static double GetLabelLeftLocation(LabelPosition position, PrintPageConfiguration pageConfiguration)
        {
            var marginLeft = GetValue(pageConfiguration.PageMarginLeft);
            // Columns are 1-based, so column 1 gets no offset. For example, a left margin of 10
            // mm, a gap of 2 mm, a width of 60 mm and column 3 give 10 + 2×2 + 2×60 = 134 mm, in
            // converted units.
            var deltaXAxis = (position.Column - 1)*GetValue(pageConfiguration.PageMarginHorizontal);
            var deltaLabels = (position.Column - 1)*GetValue(pageConfiguration.LabelWidth);

            return marginLeft + deltaXAxis + deltaLabels;
        }

        static Size GetLabelSize(PrintPageConfiguration pageConfiguration)
        {
            var width = GetValue(pageConfiguration.LabelWidth);
            var height = GetValue(pageConfiguration.LabelHeight);

            return new Size(width, height);
        }

        static Point GetLabelTopLeftLocation(LabelPosition position, PrintPageConfiguration pageConfiguration)
        {
            return new Point(GetLabelLeftLocation(position, pageConfiguration),
                GetLabelTopLocation(position, pageConfiguration));
        }

        static double GetLabelTopLocation(LabelPosition position, PrintPageConfiguration pageConfiguration)
        {
            var marginTop = GetValue(pageConfiguration.PageMarginTop);
            // The vertical position follows the same scheme, using the vertical gap and the label
            // height; row 1 sits directly at the top margin.
            var deltaYAxis = (position.Row - 1)*GetValue(pageConfiguration.PageMarginVertical);
            var deltaLabels = (position.Row - 1)*GetValue(pageConfiguration.LabelHeight);

            return marginTop + deltaYAxis + deltaLabels;
        }

        static double GetValue(Length value)
        {
            return dipConverter.ConvertFromMetres(value.ValueInMeters);
        }


        Rect GetInnerBounds(LabelPosition currentPosition)
        {
            // Thickness takes left, top, right and bottom in that order, which matches the padding
            // values passed here.
            var margin = new Thickness(GetValue(pageConfiguration.LabelPaddingLeft),
                GetValue(pageConfiguration.LabelPaddingTop), GetValue(pageConfiguration.LabelPaddingRight),
                GetValue(pageConfiguration.LabelPaddingBottom));

            return GetOuterBounds(currentPosition).GetInnerRect(margin);
        }

        Rect GetOuterBounds(LabelPosition currentPosition)
        {
            return new Rect(GetLabelTopLeftLocation(currentPosition, pageConfiguration),
                GetLabelSize(pageConfiguration));
        }

        #endregion
    }
}
