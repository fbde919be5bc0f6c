using Skyhook.Graphics.Drivers;
using Skyhook.Graphics.Resources.Datas;
using Skyhook.Resources;

namespace Skyhook.Graphics.Resources.Loaders {
	/// <summary>
	/// Common data loader for all graphics resources.
	/// Base for loaders that read a named asset from the resource streams and bind it to the
	/// device.
	/// </summary>
	/// <typeparam name="T"></typeparam>
	public abstract class GraphicsDataLoader<T> : ResourceDataLoader<T> where T : GraphicsData {

		/// <summary>
		/// Target device.
		/// </summary>
		protected IDevice Device { get; private set; }

		/// <summary>
		/// Inits loader.
		/// </summary>
		/// <param name="resources"></param>
		/// <param name="device"></param>
		public GraphicsDataLoader(ResourcesSystem resources, IDevice device) : base(resources) {
			// Every graphics loader keeps the device its resources are created on.
			Device = device;
		}

	}
}
