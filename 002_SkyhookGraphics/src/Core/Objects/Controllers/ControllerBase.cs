/*
 * Controller contract used by display commands: a bounded object with a layer, depth setting, Show
 * and Hide.
 */
using Skyhook.Graphics.Core.DirtyRegions;
using Skyhook.Graphics.Core.Cullers;

namespace Skyhook.Graphics.Core.Objects.Controllers
{
  abstract class ControllerBase : BoundedObject
  {
    public abstract int Layer { get; }

    public abstract void SetDepth(float depth);
    public abstract void Show();
    public abstract void Hide();
  }
}
