/*
 * Runs the display loop as a message worker. On each pass it starts timing, raises OnFrameStart
 * with the frame number, lets the base class process queued display commands, and asks Sync
 * whether to draw. It then flips the command cache and draws a frame only while drawing is
 * enabled. StartDraw, PauseDraw and ResumeDraw switch drawing on and off under DrawLock, which is
 * also held for the whole draw, so a switch waits for any frame in progress.
 */
using System.Threading;

using Skyhook.Messages;
using Skyhook.Threading;
using Skyhook.Graphics.Core.Commands;
using Skyhook.Graphics.Core.Drawers;
using Skyhook.Graphics.Drivers;

namespace Skyhook.Graphics.Core
{
	internal class DisplayWorker : MessageWorker<DisplayCommand>
	{
		public event Events.IntEvent OnFrameStart;
		
		private bool NeedToDraw;
		
		private FrameDrawer Drawer;
		private FrameData Data;
		private DisplaySync Sync;
		private DisplayCommandsCache Cache;
							
		private object DrawLock = new object();

		public DisplayWorker(FrameData data, DisplaySync sync, DisplayCommandsCache cache) : base(new CommandProcessor<DisplayCommand>(), false, ThreadPriority.Normal)
		{
			Data = data;
			Sync = sync;
			Cache = cache;
			Drawer = new FrameDrawer(Data);
		}
		
		protected override void Execute(CancellationToken token)
		{
			Profiler.StartMeasure("displayfulltime");
			Profiler.StartMeasure("displayexecutetime");
			Sync.UpdateTime();
			Events.RaiseIntEvent(OnFrameStart, Data.Frame);
			base.Execute(token);			
			// The result of Sync.Execute is passed to DrawFrame.
			bool draw = Sync.Execute();
			// The cache is flipped only after all queued commands for this pass have run.
			Cache.Flip();
			Profiler.EndMeasure("displayexecutetime");
			lock (DrawLock)
			{
				if (NeedToDraw)
				{
					Data.Device.BeginFrame();
					Drawer.DrawFrame(draw);
					Data.Device.EndFrame();
				}
			}
			Profiler.EndMeasure("displayfulltime");
		}
		
		protected override void OnStop()
		{
			lock (DrawLock)
			{
				// A pass that began before the stop must not draw on the stopped drawer.
				NeedToDraw = false;
				Drawer.Stop();
			}
			base.OnStop();
		}
		
		public void StartDraw()
		{
			lock (DrawLock)
			{
				// Thread.CurrentThread is the caller's thread, which need not be the worker's
				// thread.
				Thread.CurrentThread.Priority = ThreadPriority.Highest;
				Sync.StartTime();
				NeedToDraw = true;
			}
		}
		
		public void PauseDraw()
		{
			lock (DrawLock)
			{
				Thread.CurrentThread.Priority = ThreadPriority.Normal;
				NeedToDraw = false;
			}
		}
		
		public void ResumeDraw()
		{
			lock (DrawLock)
			{
				Thread.CurrentThread.Priority = ThreadPriority.Highest;
				NeedToDraw = true;
			}
		}
	}
}
