/*
 * Fields shared by the creation commands: layer, synced flag and a starting position that defaults
 * to (0, 0).
 */
using System.Drawing;

namespace Skyhook.Graphics.Core.Commands
{
  abstract class DisplayCommandCreate : DisplayCommandWithUID
  {
    public int Layer;
    public bool Synced;

    public Point Position = Point.Empty;

    public DisplayCommandCreate() : base() { }
  }
}
