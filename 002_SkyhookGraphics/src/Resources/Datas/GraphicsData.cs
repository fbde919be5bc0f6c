using Skyhook.Graphics.Drivers;
using Skyhook.Resources;

namespace Skyhook.Graphics.Resources.Datas {
	/// <summary>
	/// Contains resource data for graphics resources.
	/// </summary>
	public abstract class GraphicsData : ResourceData {

		/// <summary>
		/// Target device.
		/// </summary>
		public IDevice Device;

	}
}
