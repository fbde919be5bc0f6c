/*
 * Generic controller wrapping one display object. Attach binds it to a layer, a dirty-region
 * observer and the shared culler, and mirrors the object's bounds. Show and Hide move the object
 * into and out of the culler and report its area to the observer. Delete hides it, releases both,
 * and lets subclasses dispose of the object.
 */
using System.Drawing;

using Skyhook.Graphics.Core.DirtyRegions;
using Skyhook.Graphics.Core.Cullers;

namespace Skyhook.Graphics.Core.Objects.Controllers
{
  abstract class Controller<T> : ControllerBase
    where T : DisplayObject
  {
    private int _Layer = 0;

    private DirtyRegionsObserver Dirty = null;
    private CullerStorage<DisplayObject> Culler = null;

    public T Object { get; private set; }

    public bool Synced = false;
    public bool Internal = false;

    public Controller() : base() { }

    public virtual void Attach(T obj, int layer, DirtyRegionsStorage dirtystorage, CullerStorage<DisplayObject> culler)
    {
      Object = obj;
      _Layer = layer;

      Dirty = dirtystorage.AttachObject(Object);
      Culler = culler;

      UpdateAllBounds();
    }

    /// <summary>
    /// Needs an attached controller: Hide uses Culler and Dirty, so it runs before they are
    /// cleared.
    /// </summary>
    public void Delete()
    {
      Hide();

      Dirty.Delete();
      Culler = null;
      Dirty = null;

      DeleteObject();
    }

    protected virtual void DeleteObject()
    {
      Object = null;
    }

    /// <summary>
    /// Object bounds are recomputed before it joins the culler. The bound is reported after
    /// Activate here and before Deactivate in Hide, so both reports fall between the two calls.
    /// </summary>
    public override void Show()
    {
      Object.Initialize();

      Culler.Add(Object);

      Dirty.Activate();
      Dirty.OnBoundChanged(Object);
    }

    public override void Hide()
    {
      Culler.Remove(Object);

      Dirty.OnBoundChanged(Object);
      Dirty.Deactivate();
    }

    public override Point Position
    {
      get
      {
        return Object.Position;
      }

      // Controller.Put reaches this through BoundedObject.Put: the object moves and refreshes its
      // own world bound, then the controller's UpdateWorldBound copies it.
      protected set
      {
        Object.Put(value);
      }
    }

    public override int Layer
    { 
      get
      {
        return _Layer;
      }
    }

    public override void SetDepth(float depth)
    {
      Object.Depth = depth;
    }

    protected override Rectangle CalculateWorldBound()
    {
      return Object.WorldBound;
    }

    protected override Rectangle CalculateLocalBound()
    {
      return Object.LocalBound;
    }
  }
}
