/*
 * Sprite controller that drives animators on a santiframe clock. Starting an animation adds its
 * animator to Active and, while any animator is active, keeps this controller in its own animation
 * culler. Update advances the animators and drops the finished ones; when none remain, it leaves
 * that culler and deletes itself if Autoremove is set. While the frame animator runs, the bounds
 * cover the whole block.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using Skyhook.Maths;
using Skyhook.Graphics.Core.Objects.Controllers.Animators;
using Skyhook.Graphics.Core.DirtyRegions;
using Skyhook.Graphics.Core.Cullers;

namespace Skyhook.Graphics.Core.Objects.Controllers
{
  class ControllerAnimation : ControllerSprite, IAnimatorObject
  {
    private CullerStorage<ControllerAnimation> Culler;
    /// <summary>
    /// Guards Culler.Add and Remove so that each happens once per stay in the culler.
    /// </summary>
    private bool IsCulling = false;

    public bool Autoremove = false;

    private AnimatorPut AnimatorPut = new AnimatorPut();
    private AnimatorFrame AnimatorFrame = new AnimatorFrame();

    private List<Animator> Active = new List<Animator>();
    private List<Animator> Deactivate = new List<Animator>();

    public ControllerAnimation() : base() { }

    public void AttachCuller(CullerStorage<ControllerAnimation> culler)
    {
      Culler = culler;
    }

    /// <summary>
    /// IsCulling and Autoremove are reset so that an instance attached again does not keep values
    /// from its earlier use.
    /// </summary>
    public override void Attach(SpriteObject obj, int layer, DirtyRegionsStorage dirty, CullerStorage<DisplayObject> culler)
    {
      IsCulling = false;
      Autoremove = false;
      base.Attach(obj, layer, dirty, culler);

      AnimatorPut.Attach(this);
      AnimatorFrame.Attach(this);
    }

    public void Update(int santiframe)
    {
      // Finished animators are gathered first and removed afterwards, because removing from Active
      // inside the foreach would throw. E.g. 4 frames over 4000 santiframes from 0: Animate at
      // 3999 returns true and at 4000 returns false, so the animator leaves on the first Update at
      // or after 4000.
      Deactivate.Clear();
      foreach (Animator animator in Active)
      {
        if (!animator.Animate(santiframe))
        {
          Deactivate.Add(animator);
        }
      }

      foreach (Animator animator in Deactivate)
      {
        Active.Remove(animator);
      }

      if (Active.Count == 0)
      {
        RemoveFromCuller();

        if (Autoremove)
        {
          Delete();
        }
      }
    }

    public void StartFrameAnimation(int santiframe, int framefrom, int frames, int durationsantiframes, bool loop)
    {
      // Stopped first so that a running frame animator is not added to Active a second time, where
      // it would be advanced twice per Update.
      StopAnimator(AnimatorFrame);

      // Initialize reads the current block's frame count, so set the block before starting.
      AnimatorFrame.Initialize(framefrom, frames);
      StartAnimator(AnimatorFrame, santiframe, durationsantiframes, frames, loop);
    }

    private void StopAnimator(Animator animator)
    {
      if (animator.IsAnimating)
      {
        Active.Remove(animator);
      }
    }

    private void StartAnimator(Animator animator, int santiframe, int durationsantiframes, int steps, bool loop)
    {
      // Start returns false for a zero duration, and the animator is then left out of Active.
      if (animator.Start(santiframe, durationsantiframes, steps, loop))
      {
        Active.Add(animator);
      }

      // Checks the whole list, not only this start, so the culler is joined even if only another
      // animator is running.
      if (Active.Count > 0)
      {
        AddToCuller();
      }
    }

    public void StopAnimations(int santiframe)
    {
      // Update first advances every animator to santiframe, so the object is left where that time
      // puts it; with Autoremove set, this may already delete the controller.
      Update(santiframe);
      Active.Clear();

      RemoveFromCuller();
    }

    private void AddToCuller()
    {
      if (!IsCulling)
      {
        Culler.Add(this);
        IsCulling = true;
      }
    }

    private void RemoveFromCuller()
    {
      if (IsCulling)
      {
        Culler.Remove(this);
        IsCulling = false;
      }
    }
    /// <summary>
    /// With a constant block bound at a fixed position, the Frame setter's bound refresh finds no
    /// world-bound change and raises no event on each frame.
    /// </summary>
    protected override Rectangle CalculateLocalBound()
    {
      if (AnimatorFrame.IsAnimating)
      {
        return Object.GetBlockBound(Object.Block);
      }

      return base.CalculateLocalBound();
    }

    protected override Rectangle CalculateWorldBound()
    {
      // Built from this controller's LocalBound rather than the object's WorldBound as in
      // Controller, so it also uses the block bound while animating.
      Rectangle worldbound = LocalBound;
      worldbound.Location = worldbound.Location.Add(Position);

      return worldbound;
    }
  }
}
