/*
 * Component-wise point arithmetic as extension methods; each returns a new Point and leaves its
 * inputs as they are, since Point is a value type.
 */
using System.Drawing;

namespace Skyhook.Maths
{
    /// <summary>
    /// Vector arithmetic on points; Multiply by a float truncates toward zero.
    /// </summary>
    public static class PointExtensions
    {
        public static Point Add(this Point point, Point other)
        {
            return new Point(point.X + other.X, point.Y + other.Y);
        }

        public static Point Substract(this Point point, Point other)
        {
            return new Point(point.X - other.X, point.Y - other.Y);
        }

        public static Point Multiply(this Point point, int factor)
        {
            return new Point(point.X * factor, point.Y * factor);
        }

        /// <summary>
        /// Example: (5, -5) times 0.5 gives (2, -2), each product cast to int on its own.
        /// </summary>
        public static Point Multiply(this Point point, float factor)
        {
            return new Point((int)(point.X * factor), (int)(point.Y * factor));
        }
    }
}
