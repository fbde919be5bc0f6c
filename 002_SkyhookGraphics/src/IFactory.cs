using System.Drawing;

using Skyhook.Graphics.Resources;
using Skyhook.Texts;

using Font = Skyhook.Graphics.Resources.Font;
using Image = Skyhook.Graphics.Resources.Image;

namespace Skyhook.Graphics
{
  /// <summary>
  /// Factory interface for display objects: creates instances for images, sprites, animations and texts.
  /// </summary>
  public interface IFactory
  {
    /// <summary>
    /// Creates not resizable image.
    /// </summary>
    /// <param name="image">Source image.</param>
    /// <param name="position">Initial position.</param>
    /// <param name="layer">Rendering layer.</param>
    void CreateImageStatic(Image image, Point position, int layer);

    /// <summary>
    /// Creates image object which can be deleted and resized during runtime.
    /// </summary>
    /// <param name="image">Source image.</param>
    /// <param name="position">Initial position.</param>
    /// <param name="layer">Rendering layer.</param>
    /// <returns>New image object.</returns>
    IImage CreateImage(Image image, Point position, int layer);

    /// <summary>
    /// Creates not resizable sprite.
    /// </summary>
    /// <param name="spritelist">Spritelist to use.</param>
    /// <param name="position">Initial position.</param>
    /// <param name="layer">Rendering layer.</param>
    /// <param name="block">Block of frames.</param>
    /// <param name="frame">Frame of animation.</param>
    void CreateSpriteStatic(SpriteList spritelist, Point position, int layer, int block, int frame);

    /// <summary>
    /// Creates sprite object which can be deleted and resized during runtime.
    /// </summary>
    /// <param name="spritelist">Spritelist to use.</param>
    /// <param name="position">Initial position.</param>
    /// <param name="layer">Rendering layer.</param>
    /// <param name="block">Block of frames.</param>
    /// <param name="frame">Frame of animation.</param>
    /// <returns>New sprite object.</returns>
    ISprite CreateSprite(SpriteList spritelist, Point position, int layer, int block, int frame);

    /// <summary>
    /// Creates sprite animation.
    /// </summary>
    /// <param name="spritelist">Spritelist to use.</param>
    /// <param name="position">Initial position.</param>
    /// <param name="layer">Rendering layer.</param>
    /// <param name="block">Block of animation.</param>
    /// <param name="frame">Initial frame of animation.</param>
    /// <returns>New animation object.</returns>
    IAnimation CreateAnimation(SpriteList spritelist, Point position, int layer, int block, int frame);

    /// <summary>
    /// Creates self-deletable bounded by lifetime animation.
    /// </summary>
    /// <param name="spritelist">Spritelist to use.</param>
    /// <param name="position">Initial position.</param>
    /// <param name="layer">Rendering layer.</param>
    /// <param name="block">Block of animation.</param>
    /// <param name="fps">Playing frame rate.</param>
    void CreateAnimationOnce(SpriteList spritelist, Point position, int layer, int block, int fps);

    /// <summary>
    /// Creates text object.
    /// </summary>
    /// <param name="font">Font to use.</param>
    /// <param name="position">Initial position.</param>
    /// <param name="layer">Rendering layer.</param>
    /// <param name="content">String content to display.</param>
    /// <returns>New text object.</returns>
    IText CreateText(Font font, Point position, int layer, string content);

    /// <summary>
    /// Creates a bar object which can be resized and deleted during runtime.
    /// </summary>
    IBar CreateBar(Bar bar, Point position, int layer, int width);

    /// <summary>
    /// Creates a line which cannot be changed or deleted later.
    /// </summary>
    void CreateLineStatic(int color, Point position, Point endposition, int layer);

    /// <summary>
    /// Creates a line whose end point and color can change during runtime.
    /// </summary>
    ILine CreateLine(int color, Point position, Point endposition, int layer);

    /// <summary>
    /// Creates a brightness filter which cannot be changed or deleted later.
    /// </summary>
    void CreateBrightnessFilterStatic(BrightnessFilter filter, Point position, int layer, byte v1, byte v2, byte v3, byte v4);
  }
}
