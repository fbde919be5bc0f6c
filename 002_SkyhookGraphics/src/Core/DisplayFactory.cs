/*
 * Builds the display-side objects (sprites, texts, bars, lines, brightness filters) from creation
 * commands and attaches them to the per-frame storages held in a FrameData. Pooled objects come
 * from the shared Objects cache and are bound to a controller looked up by uid, which links them
 * to the layer's dirty storage and cull storage. "Static" variants instead construct a fresh
 * object and add it straight to the layer's cull storage, with no controller and no uid, so they
 * cannot later be moved or deleted through this class. Delete methods locate the controller by the
 * same uid used at creation.
 */
using System.Drawing;
using Skyhook.Graphics.Core.Drawers;
using Skyhook.Graphics.Core.Objects;
using Skyhook.Graphics.Core.Objects.Controllers;
using Skyhook.Graphics.Core.Cullers;
using Skyhook.Graphics.Resources;
using Skyhook.Texts;
using Font = Skyhook.Graphics.Resources.Font;

namespace Skyhook.Graphics.Core
{
    internal static class DisplayFactory
    {
        /// <summary>
        /// Shared pool for display objects; every non-static create method draws from it, while
        /// static variants bypass it with new.
        /// </summary>
        public static DisplayObjectsCache Objects { get; private set; }
        /// <summary>
        /// Shared pool for controllers that are not keyed by uid, used here only for one-shot
        /// animations.
        /// </summary>
        public static ControllersCache Controllers { get; private set; }

        static DisplayFactory()
        {
            Objects = new DisplayObjectsCache();
            Controllers = new ControllersCache();
        }

        /// <summary>
        /// Unlike CreateSpriteDefault, builds with new and calls Initialize itself, because no
        /// controller will take ownership; uid and synced are accepted but unused.
        /// </summary>
        public static void CreateSpriteStatic(FrameData data, int uid, bool synced, SpriteList spritelist, Point position, int layer, int block, int frame)
        {
            var sprite = new SpriteObject();
            sprite.LoadContent(spritelist);
            sprite.Put(position);
            sprite.Block = block;
            sprite.Frame = frame;
            sprite.Initialize();
            data.CullStorages[layer].Add(sprite);
        }

        /// <summary>
        /// GetOrCreate means a repeated uid reuses the existing controller and attaches the new
        /// sprite to it rather than failing.
        /// </summary>
        public static void CreateSprite(FrameData data, int uid, bool synced, SpriteList spritelist, Point position, int layer, int block, int frame)
        {
            var sprite = CreateSpriteDefault(spritelist, position, layer, block, frame);
            var controller = data.SpriteControllers.GetOrCreate(uid);
            controller.Synced = synced;
            controller.Attach(sprite, layer, data.DirtyStorageInLayers[layer], data.CullStorages[layer]);
        }

        /// <summary>
        /// Same as CreateSprite but goes through the animation controller table and first gives the
        /// controller the culler for the sprite's layer kind, which may be null for a layer in none
        /// of the three groups.
        /// </summary>
        public static void CreateSpriteAnimated(FrameData data, int uid, bool synced, SpriteList spritelist, Point position, int layer, int block, int frame)
        {
            var sprite = CreateSpriteDefault(spritelist, position, layer, block, frame);
            var culler = GetCuller(data, layer);
            var controller = data.AnimationControllers.GetOrCreate(uid);
            controller.AttachCuller(culler);
            controller.Synced = synced;
            controller.Attach(sprite, layer, data.DirtyStorageInLayers[layer], data.CullStorages[layer]);
        }

        /// <summary>
        /// Fire-and-forget animation: the controller is taken from the pool, not from a uid table,
        /// marked Internal, shown right away, and set to Autoremove, so no caller ever holds a
        /// handle to delete it.
        /// </summary>
        public static void CreateSpriteAnimatedOnce(FrameData data, bool synced, SpriteList spritelist, Point position, int layer, int block, FrameAnimationInfo info)
        {
            var sprite = CreateSpriteDefault(spritelist, position, layer, block, info.FrameFrom);
            var culler = GetCuller(data, layer);
            var controller = Controllers.New<ControllerAnimation>();
            controller.AttachCuller(culler);
            controller.Synced = synced;
            controller.Internal = true;
            controller.Attach(sprite, layer, data.DirtyStorageInLayers[layer], data.CullStorages[layer]);
            controller.Show();
            // Integer math, evaluated left to right: display fps times 100, divided by the
            // animation fps, times the frame count. With 60 display fps, 20 animation fps and 10
            // frames, 6000 / 20 = 300, times 10 = 3000. An animation FPS of 0 throws a
            // divide-by-zero exception.
            var rate = data.FramesPerSecond * 100 / info.FPS * info.Frames;
            controller.StartFrameAnimation(data.FrameAligned, info.FrameFrom, info.Frames, rate, info.Loop);
            controller.Autoremove = true;
        }

        /// <summary>
        /// Shared setup for pooled sprites; it leaves Initialize to the controller path, unlike the
        /// static variant.
        /// </summary>
        private static SpriteObject CreateSpriteDefault(SpriteList spritelist, Point position, int layer, int block, int frame)
        {
            var sprite = Objects.New<SpriteObject>();
            sprite.LoadContent(spritelist);
            sprite.Put(position);
            sprite.Block = block;
            sprite.Frame = frame;
            return sprite;
        }

        /// <summary>
        /// Background and world layers share the world culler, overlay layers get their own, and a
        /// layer listed in none of them yields null. Checks run in order, so a layer in more than
        /// one list takes the first match.
        /// </summary>
        private static CullerStorage<ControllerAnimation> GetCuller(FrameData data, int layer)
        {
            if (data.BackgroundLayers.Contains(layer)) return data.CullWorldControllersStorage;
            if (data.WorldLayers.Contains(layer)) return data.CullWorldControllersStorage;
            if (data.OverlayLayers.Contains(layer)) return data.CullOverlayControllersStorage;
            return null;
        }

        /// <summary>
        /// The content is assigned as a DynamicString reference; the text is not Initialized here,
        /// matching the sprite path.
        /// </summary>
        public static void CreateText(FrameData data, int uid, bool synced, Font font, Point position, int layer, DynamicString content)
        {
            var text = Objects.New<TextObject>();
            text.LoadContent(font);
            text.Put(position);
            text.Content = content;
            var controller = data.TextControllers.GetOrCreate(uid);
            controller.Synced = synced;
            controller.Attach(text, layer, data.DirtyStorageInLayers[layer], data.CullStorages[layer]);
        }

        public static void CreateBar(FrameData data, int uid, bool synced, Bar bar, Point position, int layer, int width)
        {
            var barobject = Objects.New<BarObject>();
            barobject.LoadContent(bar);
            barobject.Put(position);
            barobject.Width = width;
            var controller = data.BarControllers.GetOrCreate(uid);
            controller.Synced = synced;
            controller.Attach(barobject, layer, data.DirtyStorageInLayers[layer], data.CullStorages[layer]);
        }

        /// <summary>
        /// Lines call Initialize before attaching, unlike pooled sprites, texts and bars.
        /// </summary>
        public static void CreateLine(FrameData data, int uid, bool synced, int color, Point position, Point endposition, int layer)
        {
            var line = Objects.New<LineObject>();
            line.Color = color;
            line.Put(position);
            line.PutEnd(endposition);
            line.Initialize();
            var controller = data.LineControllers.GetOrCreate(uid);
            controller.Synced = synced;
            controller.Attach(line, layer, data.DirtyStorageInLayers[layer], data.CullStorages[layer]);
        }

        public static void CreateLineStatic(FrameData data, int uid, bool synced, int color, Point position, Point endposition, int layer)
        {
            var line = new LineObject();
            line.Color = color;
            line.Put(position);
            line.PutEnd(endposition);
            line.Initialize();
            data.CullStorages[layer].Add(line);
        }

        /// <summary>
        /// The four brightness bytes are passed straight through to the filter object; uid and
        /// synced are unused.
        /// </summary>
        public static void CreateBrightnessFilterStatic(FrameData data, int uid, bool synced, BrightnessFilter filter, Point position, int layer, byte v1, byte v2, byte v3, byte v4)
        {
            var filterobject = new BrightnessFilterObject();
            filterobject.LoadContent(filter);
            filterobject.Put(position);
            filterobject.SetBrightness(v1, v2, v3, v4);
            filterobject.Initialize();
            data.CullStorages[layer].Add(filterobject);
        }

        /// <summary>
        /// Indexes the controller table directly, so the uid must have been created through
        /// CreateSprite; the same holds for the other Delete methods and their own tables.
        /// </summary>
        public static void DeleteSprite(FrameData data, int uid)
        {
            data.SpriteControllers[uid].Delete();
        }

        public static void DeleteSpriteAnimated(FrameData data, int uid)
        {
            data.AnimationControllers[uid].Delete();
        }

        public static void DeleteText(FrameData data, int uid)
        {
            data.TextControllers[uid].Delete();
        }

        public static void DeleteBar(FrameData data, int uid)
        {
            data.BarControllers[uid].Delete();
        }

        public static void DeleteLine(FrameData data, int uid)
        {
            data.LineControllers[uid].Delete();
        }
    }
}
