/*
 * Keeps a screen point in step with an object's world position by converting it through IsoMetrics
 * on each put; it must be built before the object's first put.
 */
using System.Drawing;

namespace Skyhook.Isometry
{
    // позиция объекта на экране, рассчитанная из позиции объекта в мире
    internal class IsoScreenPosition
    {
        public IsoMetrics Metrics { get; private set; }
        private Point _Position = Point.Empty;

        public IsoScreenPosition(IsoObjectStatic obj, IsoMetrics metrics)
        {
            Metrics = metrics;
            // With 16 tile points and a 64 by 32 tile, world (24,8) gives screen (32,32).
            obj.OnInitialPut += InitialPut;
            obj.OnPut += Put;
        }

        private void InitialPut(Point position)
        {
            _Position = Metrics.ConvertWorldToScreen(position);
        }

        private void Put(Point position)
        {
            _Position = Metrics.ConvertWorldToScreen(position);
        }

        public Point Position { get { return _Position; } }
    }
}
