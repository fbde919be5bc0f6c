/*
 * Drawable object with a depth and a world position. Its world bound is the local bound moved by
 * the position. PrepareToDraw turns the position into a viewport-relative DrawPosition that Draw
 * uses. CompareTo orders objects by depth, then Y, then hash code.
 */
using System;
using System.Drawing;

using Skyhook.Graphics.Drivers;
using Skyhook.Maths;

using IDeviceContext = Skyhook.Graphics.Drivers.IDeviceContext;

namespace Skyhook.Graphics.Core.Objects
{
  internal abstract class DisplayObject : BoundedObject, IComparable<DisplayObject>
  {
    public float Depth;

    private Point _Position = Point.Empty;

    public Point DrawPosition = Point.Empty;

    public DisplayObject() : base() { }

    /// <summary>
    /// Called by Controller.Show, so the object enters the culler with fresh bounds.
    /// </summary>
    internal void Initialize()
    {
      UpdateAllBounds();
    }

    /// <summary>
    /// Must run before Draw, because the subclasses draw at DrawPosition.
    /// </summary>
    internal void PrepareToDraw(Rectangle viewport)
    {
      DrawPosition = _Position.Substract(viewport.Location);
    }

    internal abstract void Draw(IDeviceContext context);

    public override Point Position
    {
      get
      {
        return _Position;
      }

      // Protected: outside code moves the object only through Put, which also refreshes the world
      // bound.
      protected set
      {
        _Position = value;
      }
    }

    protected override Rectangle CalculateWorldBound()
    {
      Rectangle worldbound = LocalBound;
      worldbound.Location = worldbound.Location.Add(Position);

      return worldbound;
    }

    /// <summary>
    /// E.g. with equal depths and Y values of 40 and 30, the object at 30 sorts first. Hash codes
    /// split the remaining ties, and two objects with equal hash codes compare as 0.
    /// </summary>
    public int CompareTo(DisplayObject other)
    {
      if (other == null)
      {
        return 1;
      }

      if (Depth > other.Depth)
      {
        return 1;
      }

      if (Depth < other.Depth)
      {
        return -1;
      }

      if (_Position.Y > other._Position.Y)
      {
        return 1;
      }

      if (_Position.Y < other._Position.Y)
      {
        return -1;
      }

      if (this.GetHashCode() > other.GetHashCode())
      {
        return 1;
      }

      if (this.GetHashCode() < other.GetHashCode())
      {
        return -1;
      }

      return 0;
    }
  }
}
