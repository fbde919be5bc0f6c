/*
 * Display object that draws a line from its position to an end point stored as an offset, so
 * moving the object moves the whole line.
 */
using System;
using System.Drawing;
using System.Linq;
using Skyhook.Maths;
using Skyhook.Graphics.Drivers;
using IDeviceContext = Skyhook.Graphics.Drivers.IDeviceContext;

namespace Skyhook.Graphics.Core.Objects
{
    class LineObject : DisplayObject
    {
        public int Color;
        Point EndPositionShift = Point.Empty;

        public LineObject()
        {

        }

        internal override void Draw(IDeviceContext context)
        {
            context.DrawLine(Color, DrawPosition, DrawPosition.Add(EndPositionShift));
        }

        /// <summary>
        /// The offset is taken from the current Position, so calling PutEnd before a later move
        /// shifts the end along with it.
        /// </summary>
        public void PutEnd(Point endposition)
        {
            EndPositionShift = endposition.Substract(Position);
            UpdateAllBounds();
        }

        protected override Rectangle CalculateLocalBound()
        {
            // The bound spans both ends inclusively: offset (-3,5) gives (-3,0,4,6).
            return new Rectangle(Math.Min(0, EndPositionShift.X), Math.Min(0, EndPositionShift.Y), Math.Abs(EndPositionShift.X) + 1, Math.Abs(EndPositionShift.Y) + 1);
        }
    }
}
