/*
 * Extension methods on WPF Size for comparing sides, testing for positive dimensions, scaling, and
 * fitting one size into another while keeping its aspect ratio. The scaling methods reject
 * negative and NaN factors. FitTo builds on the per-axis ratio helpers and the single-axis scaling
 * helpers.
 */
#region

using System;
using System.Diagnostics.Contracts;
using System.Windows;

#endregion

namespace Valrozo.LabelGen.Presentation.Printing
{
    public static class SizeHelpers
    {
        #region Size Helpers

        [Pure]
        public static Size FitTo(this Size first, Size other)
        {
            // Called on other, these give the factors that turn first's width and height into
            // other's.
            var scaleX = other.GetScaleX(first);
            var scaleY = other.GetScaleY(first);

            // Equal factors mean the aspect ratios already match, so the target itself is the
            // fitted size.
            if (scaleX == scaleY) return other;

            // The smaller factor marks the tighter side. Fitting 200×100 into 100×100 gives scaleX
            // 0.5 and scaleY 1, so the height is scaled to 50 and the width is set to 100,
            // yielding 100×50.
            if (scaleX < scaleY)
            {
                var result = first.ScaleY(scaleX);
                result.Width = other.Width;
                return result;
            }
            else
            {
                // In the mirror case, fitting 100×200 into 100×100 gives factors 1 and 0.5, so the
                // width becomes 50 and the height is set to 100.
                var result = first.ScaleX(scaleY);
                result.Height = other.Height;
                return result;
            }
        }

        [Pure]
        public static double GetScaleX(this Size first, Size other)
        {
            // A zero divisor returns 0 instead of dividing, so a zero-sized side yields a factor
            // of 0 rather than infinity or NaN.
            return other.Width != default(double) ? first.Width / other.Width : default(double);
        }

        [Pure]
        public static double GetScaleY(this Size first, Size other)
        {
            return other.Height != default(double) ? first.Height / other.Height : default(double);
        }

        [Pure]
        public static Boolean HeightIsGreaterThanZero(this Size size)
        {
            return size.Height > default(double);
        }

        [Pure]
        public static Boolean IsHeightLongestSide(this Size size)
        {
            return size.Height > size.Width;
        }

        [Pure]
        public static Boolean IsWidthEqualToHeight(this Size size)
        {
            return size.Width == size.Height;
        }

        [Pure]
        public static Boolean IsWidthLongestSide(this Size size)
        {
            return size.Width > size.Height;
        }

        [Pure]
        public static Size Scale(this Size size, double scaleX, double scaleY)
        {
            // The negated comparison also rejects NaN, because NaN compares false with everything.
            if (!(scaleX >= default(double)))
                throw new ArgumentException("scaleX must be greater than or equal to 0");
            if (!(scaleY >= default(double)))
                throw new ArgumentException("scaleY must be greater than or equal to 0");

            Contract.Ensures(Contract.Result<Size>().Width >= default(double),
                "Width of Size instance should must be greater than or equal to 0");
            Contract.Ensures(Contract.Result<Size>().Height >= default(double),
                "Height of Size instance should must be greater than or equal to 0");

            // For example, 40×30 scaled by 2 and 0.5 gives 80×15.
            return new Size(size.Width*scaleX, size.Height*scaleY);
        }

        [Pure]
        public static Size ScaleX(this Size size, double scaleX)
        {
            if (!(scaleX >= default(double)))
                throw new ArgumentException("scaleX must be greater than or equal to 0");

            Contract.Ensures(Contract.Result<Size>().Width >= default(double),
                "Width of Size instance should must be greater than or equal to 0");
            Contract.Ensures(Contract.Result<Size>().Height >= default(double),
                "Height of Size instance should must be greater than or equal to 0");

            return new Size(size.Width*scaleX, size.Height);
        }

        [Pure]
        public static Size ScaleY(this Size size, double scaleY)
        {
            if (!(scaleY >= default(double)))
                throw new ArgumentException("scaleY must be greater than or equal to 0");

            Contract.Ensures(Contract.Result<Size>().Width >= default(double),
                "Width of Size instance should must be greater than or equal to 0");
            Contract.Ensures(Contract.Result<Size>().Height >= default(double),
                "Height of Size instance should must be greater than or equal to 0");

            return new Size(size.Width, size.Height*scaleY);
        }

        [Pure]
        public static Size SwitchWidthAndHeight(this Size original)
        {
            return new Size(original.Height, original.Width);
        }

        [Pure]
        public static Boolean WidthAndHeightAreGreaterThanZero(this Size size)
        {
            return size.Width > default(double) &&
                   size.Height > default(double);
        }

        [Pure]
        public static Boolean WidthIsGreaterThanZero(this Size size)
        {
            return size.Width > default(double);
        }

        #endregion
    }
}
