/*
 * Display object that draws a Bar resource at a variable width; its bound comes from the bar for
 * that width.
 */
using System.Drawing;
using Skyhook.Graphics.Drivers;
using Skyhook.Graphics.Resources;
using IDeviceContext = Skyhook.Graphics.Drivers.IDeviceContext;

namespace Skyhook.Graphics.Core.Objects
{
    class BarObject : DisplayObject
    {
        Bar Bar;
        int _Width;

        public BarObject()
        {
            
        }

        /// <summary>
        /// Draw and bound calculation both use Bar, so this comes first.
        /// </summary>
        public void LoadContent(Bar bar)
        {
            Bar = bar;
        }

        internal override void Draw(IDeviceContext context)
        {
            Bar.Draw(context, DrawPosition, _Width);
        }

        public int Width
        {
            get { return _Width; }
            // Bounds are recomputed only on an actual change, so setting the same width skips
            // UpdateAllBounds.
            set
            {
                if (_Width != value)
                {
                    _Width = value;
                    UpdateAllBounds();
                }
            }
        }

        protected override Rectangle CalculateLocalBound()
        {
            return Bar.GetBound(_Width);
        }
    }
}
