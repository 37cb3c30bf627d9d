namespace SyteVia.Common.Graphics
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;

    /// <summary>
    /// Builds the rounded outlines of the skinned controls.
    /// </summary>
    public class Curvature
    {
        #region Nested Types

        /// <summary>
        /// The corners of a rectangle.
        /// </summary>
        [Flags]
        public enum CurvatureCorners
        {
            None = 0,
            TopLeft = 1,
            TopRight = 2,
            BottomLeft = 4,
            BottomRight = 8,
            All = TopLeft | TopRight | BottomLeft | BottomRight
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Creates the outline of a rectangle with rounded corners. A corner with a negative radius, or named in
        /// <paramref name="flipped"/>, is drawn concave (curving into the rectangle).
        /// </summary>
        /// <param name="bounds">The rectangle.</param>
        /// <param name="topLeft">The radius of the top left corner.</param>
        /// <param name="topRight">The radius of the top right corner.</param>
        /// <param name="bottomRight">The radius of the bottom right corner.</param>
        /// <param name="bottomLeft">The radius of the bottom left corner.</param>
        /// <param name="flipped">The corners drawn concave.</param>
        /// <returns>The closed outline.</returns>
        public static GraphicsPath CreateRoundedRectangle(Rectangle bounds, int topLeft, int topRight, int bottomRight, int bottomLeft, CurvatureCorners flipped)
        {
            // Corners are added clockwise from the top left. GraphicsPath joins each arc to the
            // next with a straight line, and those lines form the edges. The start angles 180,
            // 270, 0 and 90 are measured clockwise from the positive x-axis, where each corner's
            // arc begins.
            var path = new GraphicsPath();
            AddCorner(path, bounds, bounds.Left, bounds.Top, topLeft, 180, (flipped & CurvatureCorners.TopLeft) != 0);
            AddCorner(path, bounds, bounds.Right, bounds.Top, topRight, 270, (flipped & CurvatureCorners.TopRight) != 0);
            AddCorner(path, bounds, bounds.Right, bounds.Bottom, bottomRight, 0, (flipped & CurvatureCorners.BottomRight) != 0);
            AddCorner(path, bounds, bounds.Left, bounds.Bottom, bottomLeft, 90, (flipped & CurvatureCorners.BottomLeft) != 0);
            path.CloseFigure();
            return path;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Adds one corner, clockwise, to the outline.
        /// </summary>
        private static void AddCorner(GraphicsPath path, Rectangle bounds, int x, int y, int radius, float startAngle, bool flipped)
        {
            // The radius is clamped to half the shorter side so the two arcs on one side never
            // overlap. For example, bounds of 40 by 20 with a radius of 15 give r = 10.
            int r = Math.Min(Math.Abs(radius), Math.Min(bounds.Width, bounds.Height) / 2);
            if (r == 0)
            {
                // A zero-length line keeps the corner point in the outline, giving a square
                // corner.
                path.AddLine(x, y, x, y);
                return;
            }

            // Concave: the arc is centred on the corner point. For the top left, 180 + 270 = 450,
            // which is 90 degrees, sweeping back to 0. The arc therefore runs from (x, y + r) to
            // (x + r, y), which keeps the clockwise order.
            if (flipped || radius < 0)
            {
                // an arc around the corner point itself, cutting the corner out
                path.AddArc(x - r, y - r, 2 * r, 2 * r, startAngle + 270, -90);
                return;
            }

            // The arc's bounding square must lie inside the rectangle, so for right and bottom
            // corners it is shifted back by the diameter. For example, x = 100 with r = 10 gives
            // left = 80.
            int left = (x == bounds.Left) ? x : x - 2 * r;
            int top = (y == bounds.Top) ? y : y - 2 * r;
            path.AddArc(left, top, 2 * r, 2 * r, startAngle, 90);
        }

        #endregion
    }
}
