/*
 * Turns surface operations into pooled commands and sends them to one message worker thread
 * running at highest priority. Each method takes a command of the right type from the shared
 * cache, fills it in, and sends it. Device waits on this worker in EndFrame before it recycles the
 * draw items.
 */
using System.Drawing;
using System.Threading;
using Skyhook.Collections;
using Skyhook.Graphics.Software.Commands;
using Skyhook.Messages;

namespace Skyhook.Graphics.Software
{
	class DeviceOperator
	{
		/// <summary>
		/// The worker processes the SurfaceCommand messages sent to it.
		/// </summary>
		MessageWorker<SurfaceCommand> Worker = new MessageWorker<SurfaceCommand>(new CommandProcessor<SurfaceCommand>(), true, ThreadPriority.Highest);
		SurfaceCommandsCache Commands;
		SpriteDrawer Drawer;

		public DeviceOperator(SurfaceCommandsCache commands, SpriteDrawer drawer)
		{
			Commands = commands;
			Drawer = drawer;
		}

		public void Start()
		{
			Worker.Start();
		}

		public void Stop()
		{
			Worker.Stop();
		}

		/// <summary>
		/// Device.EndFrame calls this before it returns items and contexts to their pools.
		/// </summary>
		public void Wait()
		{
			Worker.Wait();
		}

		public void Clear(Surface surface, uint color)
		{
			var command = Commands.New<SurfaceClearAllCommand>();
			command.Surface = surface;
			command.Color = color;
			Worker.Messages.Send(command);
		}

		public void Clear(Surface surface, uint color, Rectangle rect)
		{
			var command = Commands.New<SurfaceClearCommand>();
			command.Surface = surface;
			command.Rectangle = rect;
			command.Color = color;
			Worker.Messages.Send(command);
		}

		public void Move(Surface surface, Point position, Rectangle srcrect)
		{
			var command = Commands.New<SurfaceMoveCommand>();
			command.Surface = surface;
			command.Rectangle = srcrect;
			// The target keeps the source size. Only its position is read when the command runs.
			command.Target = new Rectangle(position, srcrect.Size);
			Worker.Messages.Send(command);
		}

		public void Copy(Surface surface, Point position, Rectangle srcrect, Surface destination)
		{
			var command = Commands.New<SurfaceCopyCommand>();
			command.Surface = surface;
			command.Rectangle = srcrect;
			command.Destination = destination;
			// The destination is another surface, unlike Move, which works within one surface.
			command.Target = new Rectangle(position, srcrect.Size);
			Worker.Messages.Send(command);
		}

		public void Draw(DeviceContext context)
		{
			var cliprects = context.ClipRects;
			var command = Commands.New<SurfaceDrawCommand>();
			command.Surface = context.Target;
			// Copied into the command's own list, so the bands it adds stay out of the caller's list,
			// which the display reads again on its own thread.
			command.ClipRects.Clear();
			command.ClipRects.AddRange(cliprects);
			// Shared by reference with the context, so the list must not be cleared until the
			// worker has finished.
			command.Items = context.Items;
			command.Drawer = Drawer;
			Worker.Messages.Send(command);
		}
	}
}
