/*
 * Splits one draw pass over a fixed set of worker threads. Draw fills one pre-made command for
 * each clip rectangle, sends them round-robin to the workers, and blocks until every worker is
 * idle. Because Draw waits before returning, the pooled command array can be reused on the next
 * call.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using Skyhook.Graphics.Software.Commands;
using Skyhook.Messages;
using Skyhook.Threading;

namespace Skyhook.Graphics.Software
{
	class SpriteDrawer
	{
		/// <summary>
		/// Parallel workers each run at highest priority. Their count is Parallel, which
		/// SurfaceDrawCommand reads to decide how many bands to cut.
		/// </summary>
		MessageWorker<SpriteDrawCommand>[] Worker = new MessageWorker<SpriteDrawCommand>[0];
		public readonly int Parallel;
		SpriteDrawCommand[] Commands;

		public SpriteDrawer(int parallel)
		{
			Parallel = parallel;
			Worker = new MessageWorker<SpriteDrawCommand>[parallel];
			// The pool holds 128 commands per worker, and Draw uses slot j for clip rectangle j.
			Commands = new SpriteDrawCommand[parallel * 128];
			for (int i = 0; i < parallel; i++)
				Worker[i] = new MessageWorker<SpriteDrawCommand>(new CommandProcessor<SpriteDrawCommand>(), true, ThreadPriority.Highest);
			for (int i = 0; i < Commands.Length; i++)
				Commands[i] = new SpriteDrawCommand();
		}

		public void Start()
		{
			for (var i = 0; i < Worker.Length; i++)
				Worker[i].Start();
		}

		public void Stop()
		{
			for (var i = 0; i < Worker.Length; i++)
				Worker[i].Stop();
		}

		public void Draw(Surface surface, List<IDrawItem> items, List<Rectangle> cliprects)
		{
			for (var j = 0; j < cliprects.Count; j++)
			{
				var command = Commands[j];
				command.Surface = surface;
				command.Items = items;
				command.ClipRect = cliprects[j];
				Commands[j] = command;
			}
			for (var j = 0; j < cliprects.Count; j++)
			{
				// Rectangle j goes to worker j mod N. For example, with 3 workers and 4 rectangles
				// the order is 0, 1, 2, 0.
				Worker[j % Worker.Length].Messages.Send(Commands[j]);
			}
			Wait();
		}

		void Wait()
		{
			for (var i = 0; i < Worker.Length; i++)
				Worker[i].Wait();
		}
	}
}
