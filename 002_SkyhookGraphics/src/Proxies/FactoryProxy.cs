/*
 * Implements the public factory by assigning uids, handing out pooled proxy objects, and
 * forwarding each creation to the display operator. Each kind of object has its own uid generator
 * in ProxyData, and that generator's object also serves as the lock for its create and delete
 * paths. Deletion runs through the proxy's OnDelete event, which calls the matching handler here
 * to tell the operator, free the uid, unhook the handler and return the proxy to the pool. Static
 * and one-shot creations get no uid and no proxy.
 */
using Skyhook.Graphics.Resources;
using System.Drawing;
using Skyhook.Collections;
using Skyhook.Graphics.Core;
using Image = Skyhook.Graphics.Resources.Image;
using Font = Skyhook.Graphics.Resources.Font;

namespace Skyhook.Graphics.Proxies
{
    internal class FactoryProxy : IFactory
    {
        private ProxyData Data;
        private DisplayOperator Operator;
        /// <summary>
        /// Pool of proxy objects reused across create and delete calls.
        /// </summary>
        private ProxyObjectsCache Objects = new ProxyObjectsCache();

        public FactoryProxy(DisplayOperator op, ProxyData data)
        {
            Operator = op;
            Data = data;
        }

        /// <summary>
        /// An image is a sprite over its sprite list, with block 0 and frame 0.
        /// </summary>
        public void CreateImageStatic(Image image, Point position, int layer)
        {
            Operator.CreateSpriteStatic(image.SpriteList, position, layer, 0, 0);
        }

        /// <summary>
        /// Images share the sprite uid generator and the sprite operator command, so image and
        /// sprite uids never collide; the proxy is initialized and hooked for deletion before the
        /// operator command is sent.
        /// </summary>
        public IImage CreateImage(Image image, Point position, int layer)
        {
            lock (Data.SpriteGenerator)
            {
                var uid = Data.SpriteGenerator.Generate();
                var sprite = Objects.New<ImageProxy>();
                sprite.Initialize(uid, Operator, image, position, layer);
                sprite.OnDelete += DeleteSprite;
                Operator.CreateSprite(uid, image.SpriteList, position, layer, 0, 0);
                return sprite;
            }
        }

        public void CreateSpriteStatic(SpriteList spritelist, Point position, int layer, int block, int frame)
        {
            Operator.CreateSpriteStatic(spritelist, position, layer, block, frame);
        }

        public ISprite CreateSprite(SpriteList spritelist, Point position, int layer, int block, int frame)
        {
            lock (Data.SpriteGenerator)
            {
                var uid = Data.SpriteGenerator.Generate();
                var sprite = Objects.New<SpriteProxy>();
                sprite.Initialize(uid, Operator, spritelist, position, layer, block, frame);
                sprite.OnDelete += DeleteSprite;
                Operator.CreateSprite(uid, spritelist, position, layer, block, frame);
                return sprite;
            }
        }

        public IAnimation CreateAnimation(SpriteList spritelist, Point position, int layer, int block, int frame)
        {
            lock (Data.AnimationGenerator)
            {
                var uid = Data.AnimationGenerator.Generate();
                var sprite = Objects.New<AnimationProxy>();
                sprite.Initialize(uid, Operator, spritelist, position, layer, block, frame);
                sprite.OnDelete += DeleteAnimation;
                Operator.CreateAnimation(uid, spritelist, position, layer, block, frame);
                return sprite;
            }
        }

        /// <summary>
        /// Takes the animation lock although no uid is drawn; it plays every frame of the given
        /// block once at the given fps, starting from frame 0.
        /// </summary>
        public void CreateAnimationOnce(SpriteList spritelist, Point position, int layer, int block, int fps)
        {
            lock (Data.AnimationGenerator)
            {
                var info = new FrameAnimationInfo()
                {
                    FrameFrom = 0,
                    Frames = spritelist.GetFramesCount(block),
                    FPS = fps,
                    Loop = false
                };
                Operator.CreateAnimationOnce(spritelist, position, layer, block, info);
            }
        }

        public IText CreateText(Font font, Point position, int layer, string content)
        {
            lock (Data.TextGenerator)
            {
                var uid = Data.TextGenerator.Generate();
                var text = Objects.New<TextProxy>();
                text.Initialize(uid, Operator, font, position, layer);
                text.OnDelete += DeleteText;
                Operator.CreateText(uid, font, position, layer, content);
                return text;
            }
        }

        public IBar CreateBar(Bar bar, Point position, int layer, int width)
        {
            lock (Data.BarGenerator)
            {
                var uid = Data.BarGenerator.Generate();
                var barproxy = Objects.New<BarProxy>();
                barproxy.Initialize(uid, Operator, bar, position, layer, width);
                barproxy.OnDelete += DeleteBar;
                Operator.CreateBar(uid, bar, position, layer, width);
                return barproxy;
            }
        }

        public ILine CreateLine(int color, Point position, Point endposition, int layer)
        {
            lock (Data.LineGenerator)
            {
                var uid = Data.LineGenerator.Generate();
                var line = Objects.New<LineProxy>();
                line.Initialize(uid, Operator, position, layer, endposition, color);
                line.OnDelete += DeleteLine;
                Operator.CreateLine(uid, color, position, endposition, layer);
                return line;
            }
        }

        public void CreateLineStatic(int color, Point position, Point endposition, int layer)
        {
            Operator.CreateLineStatic(color, position, endposition, layer);
        }

        public void CreateBrightnessFilterStatic(BrightnessFilter filter, Point position, int layer, byte v1, byte v2, byte v3, byte v4)
        {
            Operator.CreateBrightnessFilterStatic(filter, position, layer, v1, v2, v3, v4);
        }

        /// <summary>
        /// Handles both SpriteProxy and ImageProxy instances. The operator is told first, then the
        /// uid is freed for reuse, then the handler is removed so a pooled proxy reused later does
        /// not carry a stale subscription.
        /// </summary>
        private void DeleteSprite(ObjectProxy obj)
        {
            lock (Data.SpriteGenerator)
            {
                Operator.DeleteSprite(obj.UID);
                Data.SpriteGenerator.Remove(obj.UID);
                obj.OnDelete -= DeleteSprite;
                // ImageProxy objects also land here; each goes back to the pool of its own type.
                Objects.Delete(obj);
            }
        }

        private void DeleteAnimation(ObjectProxy obj)
        {
            lock (Data.AnimationGenerator)
            {
                Operator.DeleteAnimation(obj.UID);
                Data.AnimationGenerator.Remove(obj.UID);
                obj.OnDelete -= DeleteAnimation;
                // The as cast yields null if a proxy of another type were wired to this handler.
                Objects.Delete<AnimationProxy>(obj as AnimationProxy);
            }
        }

        private void DeleteText(ObjectProxy obj)
        {
            lock (Data.TextGenerator)
            {
                Operator.DeleteText(obj.UID);
                Data.TextGenerator.Remove(obj.UID);
                obj.OnDelete -= DeleteText;
                Objects.Delete<TextProxy>(obj as TextProxy);
            }
        }

        private void DeleteBar(ObjectProxy obj)
        {
            lock (Data.BarGenerator)
            {
                Operator.DeleteBar(obj.UID);
                Data.BarGenerator.Remove(obj.UID);
                obj.OnDelete -= DeleteBar;
                Objects.Delete<BarProxy>(obj as BarProxy);
            }
        }

        private void DeleteLine(ObjectProxy obj)
        {
            lock (Data.LineGenerator)
            {
                Operator.DeleteLine(obj.UID);
                Data.LineGenerator.Remove(obj.UID);
                obj.OnDelete -= DeleteLine;
                Objects.Delete<LineProxy>(obj as LineProxy);
            }
        }
    }
}
