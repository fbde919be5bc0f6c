using Skyhook.Graphics.Drivers;
using Skyhook.Resources;
using Skyhook.Graphics.Resources.Datas;

namespace Skyhook.Graphics.Resources.Loaders
{
    /// <summary>
    /// Base for loaders that read a named asset from the resource streams and bind it to the
    /// device.
    /// </summary>
    public abstract class GraphicsDataLoader<D> : IAssetLoader<D>
        where D : GraphicsData
    {
        protected ResourcesSystem Resources;
        protected IDevice Device;

        public GraphicsDataLoader(ResourcesSystem resources, IDevice device)
        {
            Resources = resources;
            Device = device;
        }

        public abstract D Load(string assetname);
    }
}
