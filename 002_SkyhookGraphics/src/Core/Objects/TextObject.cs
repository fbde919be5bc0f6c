/*
 * Text drawn with a Font. The local bound is the font's bound for the current content. Setting
 * Content feeds the new value into the object's own DynamicString through Replace, keeping that
 * instance, and then recomputes the bounds.
 */
using System.Drawing;

using Skyhook.Graphics.Drivers;
using Skyhook.Graphics.Resources;
using Skyhook.Texts;

using Font = Skyhook.Graphics.Resources.Font;
using IDeviceContext = Skyhook.Graphics.Drivers.IDeviceContext;

namespace Skyhook.Graphics.Core.Objects
{
  internal class TextObject : DisplayObject
  {
    private Font Font;
    private DynamicString _Content = new DynamicString();

    public TextObject() : base() { }

    /// <summary>
    /// Needed before any bound or Draw use, both of which read Font.
    /// </summary>
    public void LoadContent(Font font)
    {
      Font = font;
    }

    protected override Rectangle CalculateLocalBound()
    {
      return Font.GetBound(_Content);
    }

    internal override void Draw(IDeviceContext context)
    {
      Font.DrawText(context, DrawPosition, _Content);
    }

    public DynamicString Content
    {
      set
      {
        _Content.Replace(value);

        UpdateAllBounds();
      }
    }
  }
}
