/*
 * Base for client-side views driven by a container's callbacks; Position and Metrics read the
 * shared screen position, so they work only after ConnectToPosition.
 */
using System.Drawing;

namespace Skyhook.Isometry
{
    // пример реализации клиент-части представления
    public abstract class IsoView
    {
        private IsoScreenPosition ScreenPosition;

        public abstract void OnPut();
        public abstract void OnInitialPut();
        public abstract void OnRemove();

        internal void ConnectToPosition(IsoScreenPosition position)
        {
            ScreenPosition = position;
        }

        public Point Position { get { return ScreenPosition.Position; } }
        public IsoMetrics Metrics { get { return ScreenPosition.Metrics; } }
    }
}
