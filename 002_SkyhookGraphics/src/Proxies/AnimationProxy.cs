using System;
using Skyhook.Graphics.Core;

namespace Skyhook.Graphics.Proxies {

	/// <summary>
	/// Proxy class for sprite animations.
	/// </summary>
    class AnimationProxy : SpriteProxy, IAnimation {

		public AnimationProxy() {
			Type = 2;
		}

		/// <summary>
		/// The sync form takes a length in ticks, while StartFrameAnimation takes a frame rate.
		/// </summary>
		public void StartFrameAnimationSync(int framefrom, int frames, int durationticks, bool loop) {
			FrameAnimationInfo FAI = new FrameAnimationInfo {
				FrameFrom = framefrom,
				Frames = frames,
				Duration = durationticks,
				Loop = loop
			};

			Operator.AnimationStartFrameSync(UID, FAI);
		}

		public void StartFrameAnimationSync(int durationticks, bool loop) {
			// Plays every frame of the current block, starting from frame 0.
			StartFrameAnimationSync(0, FramesCount, durationticks, loop);
		}

		public void StartFrameAnimation(int framefrom, int frames, int fps, bool loop) {
			FrameAnimationInfo FAI = new FrameAnimationInfo {
				FrameFrom = framefrom,
				Frames = frames,
				FPS = fps,
				Loop = loop
			};

			Operator.AnimationStartFrame(UID, FAI);
		}

		public void StartFrameAnimation(int fps, bool loop) {
			StartFrameAnimation(0, FramesCount, fps, loop);
		}

		public void StopAnimations() {
			Operator.AnimationStop(UID);
		}
    }
}
