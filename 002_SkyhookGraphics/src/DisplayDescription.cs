using System.Collections.Generic;
using System.Drawing;

namespace Skyhook.Graphics {
	/// <summary>
	/// Contains all description for creation of the frame.
	/// </summary>
	public class DisplayDescription {

		/// <summary>
		/// Count of background layers.
		/// </summary>
		public int BackgroundLayers;

		/// <summary>
		/// Count of world sprite layers.
		/// </summary>
		public int WorldLayers;

		/// <summary>
		/// Count of overlay sprite layers.
		/// </summary>
		public int OverlayLayers = 1;

		/// <summary>
		/// Background color.
		/// </summary>
		public uint BackColor;

		/// <summary>
		/// Size of the world area.
		/// </summary>
		public Size WorldSize = Size.Empty;

		/// <summary>
		/// Frames per second.
		/// </summary>
		public int FPS = 60;

		/// <summary>
		/// Updates per second.
		/// </summary>
		public int UPS = 30;

		/// <summary>
		/// Cell size of the dirty areas grid.
		/// </summary>
		public int DirtyGridSize = 64;

		/// <summary>
		/// Sorting data functions.
		/// </summary>
		public Dictionary<int, SortingDataFunction> Sorters = new Dictionary<int, SortingDataFunction>();

		/// <summary>
		/// Size of cell for culler.
		/// </summary>
		public Size WorldCullerCellSize = new Size(256, 256);

		/// <summary>
		/// Size of cell for animations culler.
		/// </summary>
		public Size AnimationsCullerCellSize = new Size(256, 256);
	}
}
