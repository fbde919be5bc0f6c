/*
 * Contract for objects that an animator moves with Put and steps through by frame number.
 */
using System.Drawing;
using Skyhook.Graphics.Core.Objects;

namespace Skyhook.Graphics.Core.Objects.Controllers.Animators
{
	interface IAnimatorObject
	{
		Point Position { get; }
		void Put(Point position);
		
		int FramesBlock { get; }
		int Frame { get; set; }
		int FramesCount { get; }
	}
}
