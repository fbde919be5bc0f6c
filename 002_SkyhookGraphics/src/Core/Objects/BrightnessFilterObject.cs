/*
 * Display object that draws a BrightnessFilter resource with four brightness bytes, each starting
 * at 128; its bound is the filter's own.
 */
using System.Drawing;
using Skyhook.Graphics.Drivers;
using Skyhook.Graphics.Resources;
using IDeviceContext = Skyhook.Graphics.Drivers.IDeviceContext;

namespace Skyhook.Graphics.Core.Objects
{
    class BrightnessFilterObject : DisplayObject
    {
        BrightnessFilter Filter;

        byte V1 = 128, V2 = 128, V3 = 128, V4 = 128;

        public BrightnessFilterObject()
        {

        }

        public void LoadContent(BrightnessFilter filter)
        {
            Filter = filter;
        }

        /// <summary>
        /// Only stores the values for the next Draw; bounds are left alone because they do not
        /// depend on these values.
        /// </summary>
        public void SetBrightness(byte v1, byte v2, byte v3, byte v4)
        {
            V1 = v1;
            V2 = v2;
            V3 = v3;
            V4 = v4;
        }

        internal override void Draw(IDeviceContext context)
        {
            Filter.Draw(context, DrawPosition, V1, V2, V3, V4);
        }

        protected override Rectangle CalculateLocalBound()
        {
            return Filter.Bound;
        }
    }
}
