/*
 * Range checks for coordinates on half-open intervals, where min is included and max is excluded,
 * plus a clamp that pulls an outside coordinate back inside. Every public method first rejects a
 * range whose max is not above min.
 */
using System;
using System.Drawing;

using Skyhook.Isometry.Paths;

namespace Skyhook.Isometry.Helpers
{
    internal static class BoundsChecker
    {
        // проверить, что числа корректно отсортированы по возрастанию
        static void ValidateBound(float min, float max)
        {
            // Equal bounds fail too, because a half-open range whose min equals its max holds no
            // value.
            if (max <= min)
            {
                throw new Exception("Max lesser or equal to min (" + min.ToString() + "," + max.ToString() + ")");
            }
        }

        // проверить вхождение координаты в диапазон
        public static bool IsCoordinateInBound(float coord, float min, float max)
        {
            ValidateBound(min, max);

            if (coord < min)
            {
                return false;
            }

            if (coord >= max)
            {
                return false;
            }

            return true;
        }

        // проверить вхождение точки в прямоугольник
        public static bool IsPointInRect(Point point, Rectangle rectangle)
        {
            return IsCoordinateInBound(point.X, rectangle.X, rectangle.Right)
                && IsCoordinateInBound(point.Y, rectangle.Y, rectangle.Bottom);
        }

        // найти корректную координату в заданном диапазоне
        public static float GetCorrectCoordinate(float coord, float min, float max)
        {
            ValidateBound(min, max);
            float newcoord = coord;
            if (newcoord < min)
            {
                // An outside value lands half a unit inside the edge, not on it: with min 0 and
                // max 10, -3 becomes 0.5 and 10 becomes 9.5, which IsCoordinateInBound accepts.
                newcoord = min + 0.5f;
            }

            if (newcoord >= max)
            {
                newcoord = max - 0.5f;
            }

            return newcoord;
        }
    }
}
