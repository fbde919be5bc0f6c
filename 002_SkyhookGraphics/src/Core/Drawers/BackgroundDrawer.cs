/*
 * Background render worker coordinated by two auto-reset events. StartLoop blocks until DrawFrame
 * signals. Each Execute pass then runs the background steps in a fixed order: dirty update, clear,
 * copy clean regions, cull, update, sort, draw and copy dirty regions. It signals EndDrawEvent for
 * Wait, then blocks until the next DrawFrame. OnStop sets StartDrawEvent so that a blocked pass
 * can return.
 */
using System.Threading;

using Skyhook.Threading;

namespace Skyhook.Graphics.Core.Drawers
{
	internal class BackgroundDrawer : Worker
	{
		private FrameData Data;
		private AutoResetEvent StartDrawEvent = new AutoResetEvent(false);
		private AutoResetEvent EndDrawEvent = new AutoResetEvent(false);
		
		public BackgroundDrawer(FrameData data) : base(ThreadPriority.Highest)
		{
			Data = data;
		}
		
		private void DrawTask()
		{
		}
		
		public void DrawFrame()
		{
			StartDrawEvent.Set();
		}
		
		protected override void Execute(CancellationToken token)
		{
			Utils.Dirty.UpdateBackground(Data);
			Utils.Draw.ClearBackgroundDirtyRegions(Data);
			Utils.Draw.CopyBackgroundCleanRegions(Data);
			Utils.Cull.CullBackground(Data);			
			Utils.Update.UpdateBackground(Data);
			Utils.Sort.SortBackground(Data);			
			Utils.Draw.DrawBackground(Data);
			Utils.Draw.CopyBackgroundDirtyRegions(Data);
			EndDrawEvent.Set();
			StartDrawEvent.WaitOne();
		}
		
		protected override void StartLoop()
		{
			StartDrawEvent.WaitOne();
		}
		
		protected override void OnStop()
		{
			StartDrawEvent.Set();
		}
		
		public void Wait()
		{
			EndDrawEvent.WaitOne();
		}
	}
}
