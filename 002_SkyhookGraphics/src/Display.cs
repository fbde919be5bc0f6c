using System;
using System.Drawing;
using Skyhook.Graphics.Core;
using Skyhook.Graphics.Core.Commands;
using Skyhook.Graphics.Core.Drawers;
using Skyhook.Graphics.Drivers;
using Skyhook.Graphics.Proxies;
using Skyhook.Threading;

namespace Skyhook.Graphics {

	/// <summary>
	/// Class that manages all graphics.
	/// </summary>
    public class Display {

		/// <summary>
		/// Factory for creating UI objects.
		/// </summary>
		public IFactory Factory { get; private set; }

		/// <summary>
		/// Factory for creting UI objects. Executes everything synchronously.
		/// </summary>
		public IFactory FactorySync { get; private set; }

		#region Internal data

		/// <summary>
		/// Array of graphics layers.
		/// </summary>
		FrameData Data;

		/// <summary>
		/// Common proxy data for all proxies.
		/// </summary>
		ProxyData ProxyData = new ProxyData();

		/// <summary>
		/// Commands cache for operators.
		/// </summary>
		DisplayCommandsCache Commands = new DisplayCommandsCache();

		/// <summary>
		/// Display operator for creating remote proxies.
		/// </summary>
		DisplayOperator Operator;

		/// <summary>
		/// Sync display operator for creating remote proxies.
		/// </summary>
		DisplayOperatorSync OperatorSync;

		/// <summary>
		/// Display synchronizer for UI objects in worker.
		/// </summary>
		DisplaySync Sync;

		/// <summary>
		/// Drawing worker.
		/// </summary>
		DisplayWorker Worker;

		/// <summary>
		/// Target device for creation.
		/// </summary>
		protected IDevice Device { get; private set; }

		#endregion

		#region Constructors

		/// <summary>
		/// Creates new display.
		/// </summary>
		/// <param name="device"></param>
		/// <param name="framedesc"></param>
		public Display(IDevice device, DisplayDescription framedesc) {
			// The device is stored first because FrameData and every later part are built on it.
			Device = device;
			Data = new FrameData(Device, framedesc);
			Sync = new DisplaySync(Data);
			Operator = new DisplayOperator(Data, Commands);
			OperatorSync = new DisplayOperatorSync(Data, Commands, Sync);
			Worker = new DisplayWorker(Data, Sync, Commands);

			// Both operators post to the worker's channel, so commands reach the drawing thread
			// whether or not a game loop is attached.
			Operator.ConnectToChannel(Worker.Messages);
			OperatorSync.ConnectToChannel(Worker.Messages);

			Factory = new FactoryProxy(Operator, ProxyData);
			FactorySync = new FactoryProxy(OperatorSync, ProxyData);

			// The worker starts only after the operators and factories exist, so no command can
			// arrive before its channel is connected.
			Worker.Start();
		}

		#endregion

		#region Integration with GameLoop

		GameLoop Loop;

		/// <summary>
		/// Starts drawing graphics with specified loop.
		/// </summary>
		/// <param name="loop"></param>
		public void StartDraw(GameLoop loop) {
			// With a game loop, the sync operator is also wired to the synchronizer's channel so
			// updates are applied in step with loop ticks.
			OperatorSync.ConnectToChannel(Sync.Messages);
			Loop = loop;
			// Drawing begins only when the loop reports its first stable ticks; OnStartDraw then
			// unsubscribes itself so it runs once.
			Loop.OnStartTicks += OnStartDraw;
			Loop.OnUpdate += Update;
		}

		/// <summary>
		/// Starts automatic drawing without synchronization.
		/// </summary>
		public void StartDraw() {
			// Without a loop there is nothing to stay in step with, so the synchronizer is turned
			// off before drawing starts.
			Sync.Deactivate();
			Worker.StartDraw();
		}

		/// <summary>
		/// Called when loop stabilizes.
		/// </summary>
		void OnStartDraw() {
			Loop.OnStartTicks -= OnStartDraw;
			// The synchronizer is activated before the worker draws, so the first frame already
			// waits on loop updates.
			Sync.Activate();
			Worker.StartDraw();
		}

		#endregion

		#region Display management

		/// <summary>
		/// Stops and clears resources. May throw exception if something went wrong.
		/// </summary>
		public void Delete() {
			// The worker is stopped before unhooking the loop; with no loop attached only the
			// worker is stopped.
			Worker.Stop();
			if (Loop != null) {
				Loop.OnStartTicks -= OnStartDraw;
				Loop.OnUpdate -= Update;
			}
		}

		/// <summary>
		/// Stops automatic drawing and waits till last frame finishes drawing.
		/// After this call automatic drawing is turned off. To recover -
		/// use StartDraw.
		/// </summary>
		public void PauseDraw() {
			Worker.PauseDraw();
		}

		/// <summary>
		/// Continues automatic drawing. Wait till current frame drawn. If
		/// drawing is not paused, nothing is changed.
		/// </summary>
		public void ResumeDraw() {
			Worker.ResumeDraw();
		}

		#endregion

		#region Viewport management

		/// <summary>
		/// Called when draw starts.
		/// </summary>
		public event Events.IntEvent OnFrameStart {
			add { Worker.OnFrameStart += value; }
			remove { Worker.OnFrameStart -= value; }
		}

		/// <summary>
		/// Deactivates display: no drawing is performed.
		/// </summary>
		public void Deactivate() {
			Device.Deactivate();
		}

		/// <summary>
		/// Restores display: drawing is performed.
		/// </summary>
		public void Restore() {
			Device.Restore();
		}

		/// <summary>
		/// Shifts world sprites every turn in direction specified. Does not
		/// change any object's position.
		/// </summary>
		/// <param name="speed"></param>
		public void StartScroll(Point speed) {
			Data.WorldViewport.StartScroll(speed);
		}

		/// <summary>
		/// Stops world scroll.
		/// </summary>
		public void StopScroll() {
			Data.WorldViewport.StopScroll();
		}

		/// <summary>
		/// Current world viewport location.
		/// </summary>
		public Point ViewportLocation {
			get { return Data.WorldViewport.Location; }
		}

		#endregion

		#region Ticks and updates

		void Update(int tick) {
			// Updates are tagged with the next tick, one ahead of the tick the loop just reported.
			OperatorSync.Update(tick + 1);
		}

		#endregion

	}
}
