/*
 * Keeps cached local and world bounds that subclasses compute, and raises OnWorldBoundChange
 * whenever the world bound changes. Put and UpdateAllBounds are the two ways to refresh them.
 */
using System.Drawing;

using Skyhook.Graphics.Core.Cullers;

namespace Skyhook.Graphics.Core.Objects
{
  internal abstract class BoundedObject
  {
    public abstract Point Position { get; protected set; }

    public BoundChangeEvent OnWorldBoundChange { get; private set; }
    private Rectangle _WorldBound = Rectangle.Empty;
    private Rectangle _LocalBound = Rectangle.Empty;
    
    internal CullerStorageData StorageData { get; set; }

    public BoundedObject()
    {
      StorageData = null;
      OnWorldBoundChange = new BoundChangeEvent();
    }

    /// <summary>
    /// A move can change only the world bound, so the local bound is kept as it is.
    /// </summary>
    public virtual void Put(Point position)
    {
      Position = position;

      UpdateWorldBound();
    }

    /// <summary>
    /// Local first: the CalculateWorldBound overrides shown build on LocalBound, so the other order
    /// would use the stale one.
    /// </summary>
    protected void UpdateAllBounds()
    {
      _LocalBound = CalculateLocalBound();

      UpdateWorldBound();
    }

    protected void UpdateWorldBound()
    {
      Rectangle worldbound = _WorldBound;
      _WorldBound = CalculateWorldBound();

      // Raises only on a real change, so a Put to the same point notifies no listener.
      if (_WorldBound != worldbound)
      {
        OnWorldBoundChange.Raise(this);
      }
    }

    protected abstract Rectangle CalculateLocalBound();

    protected abstract Rectangle CalculateWorldBound();

    public Rectangle LocalBound { get { return _LocalBound; } }

    public Rectangle WorldBound { get { return _WorldBound; } }
  }
}
