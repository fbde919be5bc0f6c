/*
 * Turns frame-animation requests into operator commands keyed by this proxy's UID. The Sync
 * methods pack the length as a duration in ticks and call AnimationStartFrameSync, the other
 * methods pack a frames-per-second rate and call AnimationStartFrame. The short overloads play
 * every frame from frame 0.
 */
using System;
using Skyhook.Graphics.Core;
using Skyhook.Graphics.Core.Commands;

namespace Skyhook.Graphics.Proxies {

	/// <summary>
	/// Proxy class for sprite animations.
	/// </summary>
    class AnimationProxy : SpriteProxy, IAnimation {

		public AnimationProxy() {
			// Marks the commands this proxy produces as animation commands.
			Type = DisplayCommandTypes.Animation;
		}

		public void StartFrameAnimationSync(int framefrom, int frames, int durationticks, bool loop) {
			FrameAnimationInfo info = new FrameAnimationInfo {
				FrameFrom = framefrom,
				Frames = frames,
				Duration = durationticks,
				Loop = loop
			};

			Operator.AnimationStartFrameSync(UID, info);
		}

		public void StartFrameAnimationSync(int durationticks, bool loop) {
			// Frames 0 to FramesCount - 1, so with 8 frames the range is 0 to 7.
			StartFrameAnimationSync(0, FramesCount, durationticks, loop);
		}

		public void StartFrameAnimation(int framefrom, int frames, int fps, bool loop) {
			FrameAnimationInfo info = new FrameAnimationInfo {
				FrameFrom = framefrom,
				Frames = frames,
				FPS = fps,
				Loop = loop
			};

			Operator.AnimationStartFrame(UID, info);
		}

		public void StartFrameAnimation(int fps, bool loop) {
			StartFrameAnimation(0, FramesCount, fps, loop);
		}

		public void StopAnimations() {
			Operator.AnimationStop(UID);
		}
    }
}
