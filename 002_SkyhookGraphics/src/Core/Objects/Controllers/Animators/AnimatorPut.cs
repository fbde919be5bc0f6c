/*
 * Move animator: each step places the object at the position captured by Initialize plus Shift
 * scaled by the step count.
 */
using System.Drawing;

using Skyhook.Maths;

namespace Skyhook.Graphics.Core.Objects.Controllers.Animators
{
  class AnimatorPut : Animator
  {
    private Point Shift = Point.Empty;
    private Point Position = Point.Empty;

    public AnimatorPut() : base() { }

    public void Initialize(Point shift)
    {
      Shift = shift;
      // Captured once, so Initialize must come after Attach, and a Put from elsewhere is
      // overwritten by the next step.
      Position = Object.Position;
    }

    protected override void DoSteps(int stepsdone)
    {
      Point position = Position.Add(Shift.Multiply(stepsdone));
      Object.Put(position);
    }
  }
}
