/*
 * Fills a whole surface with one colour through the native driver.
 */
namespace Skyhook.Graphics.Software.Commands
{
	class SurfaceClearAllCommand : SurfaceCommand
	{
		public uint Color;

		public override void Execute()
		{
			Driver.SurfaceClearAll(Surface.Handle, Color);
			Cache.Delete(this);
		}
	}
}
