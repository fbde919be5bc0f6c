using System;

namespace Skyhook.Graphics.Core.Objects.Controllers.Animators
{
  /// <summary>
  /// Maps elapsed santiframes to a whole number of steps out of StepsTotal over Duration
  /// santiframes.
  /// </summary>
  abstract class Animator
  {
    protected IAnimatorObject Object { get; private set; }

    private int StartSantiFrame;
    private int StepsTotal;
    private int StepsDone;

    private int Duration;
    private bool Loop;

    public void Attach(IAnimatorObject obj)
    {
      Object = obj;
    }

    /// <summary>
    /// Zero duration is refused, because it is the divisor in Animate.
    /// </summary>
    public bool Start(int santiframe, int durationsantiframes, int steps, bool loop)
    {
      if (durationsantiframes == 0)
      {
        return false;
      }

      StepsTotal = steps;

      Duration = durationsantiframes;
      Loop = loop;

      return Reset(santiframe, santiframe);
    }

    /// <summary>
    /// Looping restarts from the previous start plus one duration, so the cycle stays aligned with
    /// the clock instead of drifting.
    /// </summary>
    protected virtual bool Reset(int santiframe, int startsantiframe)
    {
      StartSantiFrame = startsantiframe;
      StepsDone = 0;

      return Animate(santiframe);
    }

    /// <summary>
    /// Returns whether steps remain or the last step's share of the duration is not over; times
    /// before the start count as still animating.
    /// </summary>
    public bool Animate(int santiframe)
    {
      if (santiframe < StartSantiFrame)
      {
        return true;
      }

      // Steps due at this time, plus one for the first step at start; e.g. start 0, 4 steps over
      // 400, at 150: 150*4/400 = 1, minus (0 - 1) gives 2.
      int stepstodo = (santiframe - StartSantiFrame) * StepsTotal / Duration - (StepsDone - 1);
      // Capped at one past StepsTotal, which is reached when the last step's share of the
      // duration is over.
      stepstodo = Math.Min(stepstodo, StepsTotal + 1 - StepsDone);

      StepsDone += stepstodo;

      // Steps are applied as an absolute count, so skipped frames cost nothing extra.
      DoSteps(Math.Min(StepsDone, StepsTotal));

      if (Loop && StepsDone >= StepsTotal)
      {
        return Reset(santiframe, StartSantiFrame + Duration);
      }

      return IsAnimating;
    }

    public bool IsAnimating
    {
      get
      {
        return StepsTotal > 0 && StepsDone <= StepsTotal;
      }
    }

    protected abstract void DoSteps(int stepsdone);
  }
}
