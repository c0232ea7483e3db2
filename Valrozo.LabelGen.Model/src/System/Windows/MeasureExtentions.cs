namespace System.Windows
{
    /// <summary>
    /// Defines extentions methods that are used to help work with <see cref="Windows.Rect"/> and <see cref="Windows.Thickness"/> objects.
    /// </summary>
    public static class MeasureExtentions
    {
        /// <summary>
        /// Adds the specified thickness to current object.
        /// </summary>
        /// <param name="first">The current object.</param>
        /// <param name="second">The thickness to be added.</param>
        /// <returns>New object as result of addition.</returns>
        public static Thickness Add(this Thickness first, Thickness second)
        {
            // Adds side by side, e.g. (1,2,3,4) plus (1,1,1,1) gives (2,3,4,5).
            return new Thickness(first.Left + second.Left, first.Top + second.Top, 
                                 first.Right + second.Right, first.Bottom + second.Bottom);
        }

        /// <summary>
        /// Calculates and returns colection's width after increasing it with specified thickness.
        /// </summary>
        /// <param name="width">The current width of the collection.</param>
        /// <param name="thickness">The specified thickness.</param>
        /// <returns>new width</returns>
        public static double AddHorizontalThickness(this double width, Thickness thickness)
        {
            // Both horizontal sides count, e.g. width 10 with Left 2 and Right 3 gives 15.
            return width + thickness.Left + thickness.Right;
        }

        /// <summary>
        /// Calculates and returns collection's height after increasing it with specified thickness.
        /// </summary>
        /// <param name="height">The current height of the collection.</param>
        /// <param name="thickness">The specified thickness.</param>
        /// <returns>New height.</returns>
        public static double AddVerticalThickness(this double height, Thickness thickness)
        {
            return height + thickness.Top + thickness.Bottom;
        }

        /// <summary>
        ///  Calculates and returns a rectangle that fits into the current rectangle by taking that rectangle's margin into account.
        /// </summary>
        /// <param name="original">The current rectangle.</param>
        /// <param name="margin">The margin of the current rectangle.</param>
        /// <returns>The calculated inner rectangle.</returns>
        public static Rect GetInnerRect(this Rect original, Thickness margin)
        {
            // Inverse of GetOuterRect: the origin moves in by Left and Top, and the size shrinks
            // by both sides. For example, Rect(0,0,100,50) with margin (10,5,10,5) gives
            // (10,5,80,40). The Rect constructor throws ArgumentException when a margin makes the
            // width or height negative.
            return new Rect(original.X + margin.Left, original.Y + margin.Top,
                            original.Width.SubstractHorizontalThickness(margin), original.Height.SubstractVerticalThickness(margin));
        }

        /// <summary>
        /// Retrieves the largest side of the current object, i.e the width or the height.
        /// </summary>
        /// <param name="original">The object to get the largest side of.</param>
        /// <returns>The largest side's width.</returns>
        public static double GetLargestSide(this Rect original)
        {
            // When both sides are equal, Height is returned, which is the same value.
            return original.Width > original.Height ? original.Width : original.Height;
        }

        /// <summary>
        /// Retrieves the largest side of the current object, i.e the width or the height.
        /// </summary>
        /// <param name="original">The object to get the largest side of.</param>
        /// <returns>The largest side's width.</returns>
        public static double GetLargestSide(this Size original)
        {
            return original.Width > original.Height ? original.Width : original.Height;
        }

        /// <summary>
        /// Calculates and returns a rectangle that envelops the current rectangle together with its margin. 
        /// </summary>
        /// <param name="original">The current rectangle.</param>
        /// <param name="margin">The margin of the current rectangle.</param>
        /// <returns>The calculates outer rectangle.</returns>
        public static Rect GetOuterRect(this Rect original, Thickness margin)
        {
            // For example, Rect(10,5,80,40) with margin (10,5,10,5) gives (0,0,100,50). Negative
            // margins shrink the rect and can make it throw like GetInnerRect.
            return new Rect(original.X - margin.Left, original.Y - margin.Top, 
                original.Width.AddHorizontalThickness(margin), original.Height.AddVerticalThickness(margin));
        }

        /// <summary>
        /// Gets a new point whose coordinates are relative (with the specified values) to the specified <see cref="Point"/> object.
        /// </summary>
        /// <param name="point">The <see cref="Point"/> object to work with.</param>
        /// <param name="xOffset">The value to increment the new point's X coordinate with.</param>
        /// <param name="yOffset">The value to increment the new point's Y coordinate with.</param>
        /// <returns>The new point.</returns>
        public static Point GetRelativePoint(this Point point, double xOffset, double yOffset)
        {
            return new Point(point.X + xOffset, point.Y + yOffset);
        }

        /// <summary>
        /// Creates a new <see cref="Rect"/> instance with the coordinates and sizes of the current one, multiplied by the specified scale.
        /// </summary>
        /// <param name="original">The <see cref="Rect" /> object to scale.</param>
        /// <param name="scale">The value to scale <paramref name="original" /> with.</param>
        /// <returns>A new <see cref="Rect"/> object whose coordinates and measures are multiplied by the specified scale.</returns>
        public static Rect ScaleLocationAndSize(this Rect original, double scale)
        {
            // The origin is scaled as well, so the rect moves as well as resizes. For example,
            // scale 2 turns (10,5,80,40) into (20,10,160,80). A negative scale gives a negative
            // size, and the Rect constructor throws.
            return new Rect(original.X * scale, original.Y * scale, original.Width * scale, original.Height * scale);
        }

        /// <summary>
        /// Calculates and returns collection's width after decreasing it with specified thickness.
        /// </summary>
        /// <param name="width">The current width of the collection.</param>
        /// <param name="thickness">The specified thickness.</param>
        /// <returns>New width.</returns>
        public static double SubstractHorizontalThickness(this double width, Thickness thickness)
        {
            // There is no clamping, so the result is negative when the thickness exceeds the
            // width.
            return width - thickness.Left - thickness.Right;
        }

        /// <summary>
        /// Calculates and returns collection's height after decreasing it with specified thickness.
        /// </summary>
        /// <param name="height">The current height of the collection.</param>
        /// <param name="thickness">The specified thickness.</param>
        /// <returns>New height.</returns>
        public static double SubstractVerticalThickness(this double height, Thickness thickness)
        {
            return height - thickness.Top - thickness.Bottom;
        }
    }
}
