/*
 * Draws the mouse cursor as one of several animations, keyed by integer states registered from
 * sprite-list assets. Only the current animation is live. Switching state hides and stops the old
 * one, moves the new one to the last stored position, and starts it only while the cursor is
 * visible. The cursor starts with an animation built from an empty sprite list, so Put, Show and
 * Hide work before any state is chosen.
 */
using System.Collections.Generic;
using Skyhook.Graphics;
using Skyhook.Resources;
using Skyhook.Graphics.Resources;
using System.Drawing;

namespace Skyhook.GUIs
{
    public class Cursor
    {
        private const int AnimationFps = 15;

        private Display Display;
        private ResourcesSystem Resources;

        private Dictionary<int,IAnimation> Sprites = new Dictionary<int,IAnimation>();
        private int Layer = -1;
        private IAnimation CurrentSprite;
        private Point Position = Point.Empty;
        private bool IsVisible;

        public Cursor(Display display, ResourcesSystem resources, int layer)
        {
            Display = display;
            Resources = resources;
            Layer = layer;

            SpriteList emptyExist = new SpriteList();
            CurrentSprite = Display.Factory.CreateAnimation(emptyExist, Position, Layer, 0, 0);
        }

        public void RegisterState(int state, string assetname)
        {
            SpriteList spritelist = Resources.Factory.LoadResource<SpriteList>(assetname);
            IAnimation sprite = Display.Factory.CreateAnimation(spritelist, Point.Empty, Layer, 0, 0);
            sprite.Depth = float.MaxValue;
            // Dictionary.Add throws if the same state is registered twice.
            Sprites.Add(state, sprite);
        }

        public void ChangeState(int state)
        {
            CurrentSprite.StopAnimations();
            CurrentSprite.Hide();
            // Throws KeyNotFoundException for a state never passed to RegisterState.
            CurrentSprite = Sprites[state];
            CurrentSprite.Put(Position);
            if (IsVisible)
            {
                CurrentSprite.Show();
                CurrentSprite.StartFrameAnimation(AnimationFps, true);
            }
        }

        public void Put(Point position)
        {
            // Stored so a later ChangeState places the new sprite where the old one was.
            Position = position;
            CurrentSprite.Put(position);
        }

        public void Show()
        {
            IsVisible = true;
            CurrentSprite.Show();
            CurrentSprite.StartFrameAnimation(AnimationFps, true);
        }

        public void Hide()
        {
            IsVisible = false;
            CurrentSprite.Hide();
            CurrentSprite.StopAnimations();
        }

    }
}
